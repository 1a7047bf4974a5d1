/*
 * Runs a monitor view. MonitorStart reads the address and credentials from the config and auth
 * models, creates a ProjectWin, spawns its Koohi process, and then builds the web page URIs from
 * protocol, IP, port and language. MonitorActived starts a one-second DispatcherTimer that polls
 * ProjectWin for a child window handle. Polling ends when the handle is found, an error string
 * comes back, or 900 seconds pass. Most bindable properties keep their values in a private
 * WebGateModel and raise change notifications. MonitorStop disposes the child and clears the timer
 * flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using WebGate.Model;
using WebGate.Utility;
using WebGate.ViewModel.Commands;
using WebGate.ViewModel.DependencyObjects;
using log4net;

namespace WebGate.ViewModel
{
    internal partial class WebGateViewModel : ViewModelBase
    {
        #region <<#Variables#>>
        private WebBrowserCreationProperties m_webBrowserCreationProperties = new WebBrowserCreationProperties();
        TargetConfigModel TargetConfigModel;
        TargetAuthModel TargetAuthModel;

        /// <summary>
        /// Set once in the constructor to 900 seconds (15 minutes), the longest time the timer
        /// waits for a child handle.
        /// </summary>
        readonly int TimeOutSeconds;  
        ProjectWin.ProjectWin m_proj;
        DispatcherTimer dispatcherTimer;
        public DateTime startDispatcherTime;
        /// <summary>
        /// Set true on the first timer tick and reset only by MonitorStop. While it is true,
        /// GetChildHandle does not restart the timer, even after a tick has stopped it.
        /// </summary>
        bool m_IsTimerActive;

        /// <summary>
        /// Backing store for most bindable properties below.
        /// </summary>
        WebGateModel WebGateModelPri;
        #endregion

        //----------------<<WebGateViewModel>>----------------
        public WebGateViewModel(
            ViewModelBase _vm,
            ModelBase _configmodel,
            ModelBase _authmodel)
            : base(_vm, null)
        {
            // The as casts give null for models of another type, so the CurrentLanguage read at
            // the end of the constructor would then throw NullReferenceException.
            TargetConfigModel = _configmodel as TargetConfigModel;
            TargetAuthModel = _authmodel as TargetAuthModel;
            WebGateModelPri = new WebGateModel();
            SelectMainPage = (int)TabControlPageNo.HomePage;

            //Diagnostics TCP Timer
            dispatcherTimer = new DispatcherTimer();
            // Holds DateTime.MinValue until GetChildHandle stamps the real start just before it
            // starts the timer.
            startDispatcherTime = new DateTime();
            TimeOutSeconds = 900;
            // At one tick per second, the handle is polled about 900 times before the timeout
            // applies.
            dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            dispatcherTimer.Tick += DispatcherGetTimer;

            IsMonitorStart = false;
            IsTurnToHome = false;

            ReconnCommand = new ReconnectCommand(this);
            SwitchPageCmd = new SwitchPageCommand(this);

            //モニタメイン画面の言語取得
            WebLang = TargetConfigModel.CurrentLanguage;
        }
        #region Properties
        //----------------<<WebView2プロパティ初期化>>----------------
        //..子画面追加
        public object MonitorWin
        {
            get { return m_proj; }
            set
            {
                // Any value that is not a ProjectWin is stored as null.
                m_proj = value as ProjectWin.ProjectWin;
                // An empty name passed on as the property name makes WPF bindings refresh every
                // property of this view model. Most setters here use it.
                OnPropertyChanged("");
            }
        }

        //----------------<<WebView2初期化実行>>----------------
        private void InitWebView2()
        {
            //---------<<WebそれぞれのURIフォーマット作成>>--------

            //..設定画面から受け取ったHTTPS設定フラグで、プロトコルを決定
            if (TargetConfigModel.IsHttps)
            {
                // The protocol prefix begins every URI built below.
                HttpProtocol = "https://";
            }
            else
            {
                HttpProtocol = "http://";
            }

            // The language is read again so the lang query reflects any change since construction.
            WebLang = TargetConfigModel.CurrentLanguage;

            //..Webページの認証情報
            WebBrowserDependencyObject.setUserName(User);
            // Credentials go to WebBrowserDependencyObject before any URI is set.
            WebBrowserDependencyObject.setPassword(PassWord);

            //..サーバーメイン画面用URIフォーマット(サーバーURI)
            ProjectVars = string.Format("{0}{1}:{2}/index.html?lang={3}", HttpProtocol, Ip, Port, WebLang);
            //..システム診断用URIフォーマット(Webサーバー)
            ProjectDiagnostics = string.Format("{0}{1}:{2}/diagnostics/webserver.html?lang={3}", HttpProtocol, Ip, Port, WebLang);
            //..システム診断用URIフォーマット(TCPポート)
            TcpDiagnostics = string.Format("{0}{1}:{2}/diagnostics/tcpport.html?lang={3}", HttpProtocol, Ip, Port, WebLang);

            //..システム診断用URIフォーマット(メモリ)
            MemoryDiagnostics = string.Format("{0}{1}:{2}/diagnostics/memory.html?lang={3}", HttpProtocol, Ip, Port, WebLang);
            //..メンテナンス用URIフォーマット(WEBサーバー)
            WebServerUrl = string.Format("{0}{1}:{2}/", HttpProtocol, Ip, Port);
            //..データハンドリング用URIフォーマット(メイン)
            DataMain = string.Format("{0}{1}:{2}/", HttpProtocol, Ip, Port);
            //..データハンドリング用URIフォーマット(サブ)
            DataSecondary = string.Format("{0}{1}:{2}/", HttpProtocol, Ip, Port);

            //..データハンドリング用URIフォーマット(CSV)
            DataRemovable = string.Format("{0}{1}:{2}/", HttpProtocol, Ip, Port);
        }

        //..Project起動
        public void MonitorInit()
        {
            //..IPアドレス取得
            Ip = TargetConfigModel.TargetIp;

            //..ポート番号取得
            this.Port = TargetConfigModel.TargetPort;

            //..ユーザー認証情報取得
            this.User = TargetAuthModel.TargetUserName;
            // Ip, Port, User and PassWord must be set before MonitorWin is created, because both
            // the ProjectWin constructor and InitWebView2 read them.
            this.PassWord = this.TargetAuthModel.TargetPassWord;

            //..オブジェクトProject生成
            MonitorWin = new ProjectWin.ProjectWin(Ip, Port, User, PassWord);

            //..Koohi.exe起動
            string errStr = "";
            // An empty errStr after this call is treated as success; any other text is passed to
            // Log4net.MessageErrShow.
            m_proj.SpawnKoohiProcess(out errStr);

            if (errStr != "")
            {
                Log4net.MessageErrShow(errStr, "Server monitor connection failed.");
            }
        }

        //..子画面ハンドル取得タイマー開始
        public void GetChildHandle()
        {
            // This guard keeps repeated activations from restarting the countdown once ticking has
            // begun.
            if (!m_IsTimerActive)
            {
                // The 900-second timeout is measured from this stamp.
                startDispatcherTime = DateTime.Now;
                dispatcherTimer.Start();
            }
        }

        #endregion

        #region <<Event Hander>>
        //----------------<<メインウィンドウとProjectを紐付け>>----------------
        public void MonitorStart(object sender, EventArgs e)
        {
            //..取得した値からProject生成取得
            MonitorInit();

            //..Projectメインウィンドウ準備が完了してから、WebViewの初期化
            InitWebView2();
        }

        //..Project接続情報取得用
        private void DispatcherGetTimer(object o, EventArgs args)
        {
            // outStr stays empty unless the out overload of GetChildHandle fills it on this tick.
            string outStr = "";
            DateTime now = DateTime.Now;
            TimeSpan ts = now - startDispatcherTime;
            // Marks the polling as active on every tick. Only MonitorStop clears this flag.
            m_IsTimerActive = true;

            //..ハンドル取得
            if (m_proj.GetChildHandle() == IntPtr.Zero)
            {
                // The out overload is called only while the parameterless call still returns
                // IntPtr.Zero.
                m_proj.GetChildHandle(out outStr);
            }

            //..エラー確認
            if ((outStr != "") || (m_proj.GetChildHandle() == IntPtr.Zero && ts.TotalSeconds > TimeOutSeconds))
            {
                Log4net.MessageErrShow(outStr, "Server monitor connection failed.");
                dispatcherTimer.Stop();
            }

            // This check runs after the error check, so a handle found on the same tick still sets
            // IsMonitorStart.
            if (m_proj.GetChildHandle() != IntPtr.Zero)
            {
                IsMonitorStart = true;
                dispatcherTimer.Stop();
            }
        }

        //----------------<<Projectウィンドウ活性ハンドル修正>>----------------
        //..Projectメインウィンドウ活性化
        public void MonitorActived(object sender, EventArgs e)
        {
            //..子画面ハンドル取得しておく
            GetChildHandle();
        }
        #endregion
        #region Others
        /// <summary>
        /// Disposes the ProjectWin child and drops the reference. Clearing m_IsTimerActive lets the
        /// next GetChildHandle call stamp a new start and start the timer again.
        /// </summary>
        public void MonitorStop()
        {
            #region <<Koohi.exe終了>>
            //---------<<Koohi.exe終了>>-------------
            //..HTTPサーバ子画面のプロセス終了
            if (MonitorWin != null)
            {
                // ChildDispose runs before MonitorWin is set to null, while m_proj still refers to
                // the instance.
                m_proj.ChildDispose();
                MonitorWin = null;
            }

            //..Timer stop
            m_IsTimerActive = false;
           
            #endregion
        }

        #endregion

        #region <<Webブラウザー挙動設定>>
        string HttpProtocol { get; set; }
        string WebLang { get; set; }
        /// <summary>
        /// Ip and Port are plain auto-properties without change notification, filled from
        /// TargetConfigModel in MonitorInit.
        /// </summary>
        public string Ip { get; set; }
        public string Port { get; set; }
        public string User 
        { 
            // User and PassWord forward to WebGateModelPri and raise notifications under their own
            // names.
            get { return this.WebGateModelPri.User; }
            set 
            {
                this.WebGateModelPri.User = value;
                OnPropertyChanged("User");
            } 
        }

        public string PassWord
        {
            get
            {
                return this.WebGateModelPri.PassWord;
            }
            set
            {
                this.WebGateModelPri.PassWord = value;
                OnPropertyChanged("PassWord");
            }
        }

        //..モニタ開始フラグ制御
        public bool IsMonitorStart 
        { 
            // The timer tick sets this to true once ProjectWin returns a nonzero child handle.
            get { return WebGateModelPri.IsMonitorStart; }
            set
            {

                WebGateModelPri.IsMonitorStart = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Write-only: the value goes to WebGateModelPri and no getter exposes it here.
        /// </summary>
        public bool IsTurnToHome
        {
            set
            {
                this.WebGateModelPri.IsTurnToHome = value;
                OnPropertyChanged("");
            }
        }

        public string ProjectVars
        {
            get { return this.WebGateModelPri.ProjectVars; }
            set
            {
                this.WebGateModelPri.ProjectVars = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// WebServerUrl, DataMain, DataSecondary and DataRemovable all receive the same root URI,
        /// protocol plus IP and port followed by "/".
        /// </summary>
        public string WebServerUrl
        {
            get { return this.WebGateModelPri.WebServerUrl; }
            set
            {
                this.WebGateModelPri.WebServerUrl = value;
                OnPropertyChanged("");
            }
        }

        public string DataMain
        {
            get { return this.WebGateModelPri.DataMain; }
            set
            {
                this.WebGateModelPri.DataMain = value;
                OnPropertyChanged("");
            }
        }

        public string DataSecondary
        {
            get { return this.WebGateModelPri.DataSecondary; }
            set
            {
                this.WebGateModelPri.DataSecondary = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// TcpDiagnostics raises its own name rather than the empty name its sibling properties
        /// use.
        /// </summary>
        public string TcpDiagnostics
        {
            get { return this.WebGateModelPri.TcpDiagnostics; }
            set
            {
                this.WebGateModelPri.TcpDiagnostics = value;
                OnPropertyChanged("TcpDiagnostics");
            }
        }

        public string MemoryDiagnostics
        {
            get { return this.WebGateModelPri.MemoryDiagnostics; }
            set
            {
                this.WebGateModelPri.MemoryDiagnostics = value;
                // Called with no argument, unlike the sibling setters.
                OnPropertyChanged();
            }
        }

        public string ProjectDiagnostics
        {
            get { return this.WebGateModelPri.ProjectDiagnostics; }
            set
            {
                this.WebGateModelPri.ProjectDiagnostics = value;
                OnPropertyChanged("");
            }
        }

        public string DataRemovable
        {
            get { return this.WebGateModelPri.DataRemovable; }
            set
            {
                this.WebGateModelPri.DataRemovable = value;
                OnPropertyChanged("");
            }
        }

        public int SelectMainPage
        {
            get { return this.WebGateModelPri.SelectMainPage; }
            set
            {
                this.WebGateModelPri.SelectMainPage = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Read-only and never notified from this class, so bindings see its value only on a
        /// refresh of all properties.
        /// </summary>
        public bool IsDiagnositcsExpander
        {
            get { return WebGateModelPri.IsDiagnositcsExpander; }
        }

        public bool IsMaintenanceExpander
        {
            get { return WebGateModelPri.IsMaintenanceExpander; }
            set
            {
                this.WebGateModelPri.IsMaintenanceExpander = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Starts with the instance from the field initializer, so the WebView2 user data folder is
        /// set before any browser binds to it.
        /// </summary>
        public WebBrowserCreationProperties webBrowserCreationProperties
        {
            get { return m_webBrowserCreationProperties; }
            set
            {
                m_webBrowserCreationProperties = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// The constructor assigns only ReconnCommand and SwitchPageCmd. The other commands start
        /// as null.
        /// </summary>
        public ICommand IgnoreCertCommand { get; set; }
        public ICommand BrowserRightClickCommand { get; set; }
        public ICommand ReconnCommand { get; set; }
        public ICommand LoadBrowserCommand { get; set; }
        public ICommand SwitchPageCmd { get; set; }
        #endregion
    }
}
