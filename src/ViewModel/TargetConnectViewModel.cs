/*
 * Holds the target address and scheme for the connect page and performs the first request to the
 * server. ClientConnect sends a GET while a background task may open a modal waiting dialog on the
 * UI thread; every outcome then calls CloseWaiting, which closes the dialog and re-enables the
 * wizard buttons. The dialog state lives in static fields, so it is tracked per process rather
 * than per instance. The return value tells SwitchPanelViewModel whether to proceed, and IsAuth
 * tells it whether the server asked for credentials.
 */
using System;
using System.Windows;
using System.Threading.Tasks;
using WebGate.Utility;
using WebGate.Model;
using System.Net.Http;
using System.Net;
using WebGate.View.Dialogs;

namespace WebGate.ViewModel
{
    class TargetConnectViewModel : ViewModelBase
    {
        /// <summary>
        /// Set just before the dialog is shown and cleared after it is closed; PopUpWaiting checks
        /// it so a second dialog is not opened.
        /// </summary>
        private static bool isStartLoad = false;
        /// <summary>
        /// True while a request is in flight; cleared by CloseWaiting so a dialog that has not
        /// opened yet is skipped.
        /// </summary>
        private static bool isConnecting = false;
        public TargetConnectViewModel(ViewModelBase _vm, ModelBase _model) : base(_vm, _model)
        {
        }

        public bool IsAuth { get; set; } = false;
        public bool IsHttps
        {
            get
            {
                return (this._pmodel as TargetConfigModel).IsHttps;
            }
            set
            {
                (this._pmodel as TargetConfigModel).IsHttps = value;
                OnPropertyChanged("");
            }
        }

        public string Ip
        {
            get { return (_pmodel as TargetConfigModel).TargetIp; }
            set
            {
                // Invalid input is ignored: the model keeps its old value and no notification is
                // raised.
                if (ProjectCheck.IpCheck(value))
                {
                    (_pmodel as TargetConfigModel).TargetIp = value;
                    OnPropertyChanged("");
                }
            }
        }

        public string Port
        {
            get
            {
                return (_pmodel as TargetConfigModel).TargetPort;
            }
            set
            {
                if (ProjectCheck.PortCheck(value))
                {
                    (this._pmodel as TargetConfigModel).TargetPort = value;
                    OnPropertyChanged("");
                }
            }
        }

        private static object locker = new object();
        private static ConnectWaiting LoadingDialogInstance = null;
        private static void SetIsStartLoad(bool value)
        {
            lock (locker)
            {
                isStartLoad = value;
            }
        }

        private static void PopUpWaiting(MainViewModel _vm)
        {
            if (LoadingDialogInstance == null && !isStartLoad)
            {
                // Dispatcher.Invoke runs the block on the UI thread and blocks this pool thread
                // until it returns, which with the modal ShowDialog means until the dialog closes.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    //接続が先に終わった場合は開かない
                    if (!isConnecting) return;
                    LoadingDialogInstance = new ConnectWaiting();
                    var model = new TargetConnectWaiting(_vm, null);

                    LoadingDialogInstance.DataContext = model;
                    // Closing the dialog, by any path, stops the waiting view model's timeout
                    // loop.
                    LoadingDialogInstance.Closed += model.Cancel;
                    LoadingDialogInstance.Owner = Application.Current.MainWindow;
                    // The overlay covers the main window and the inner viewbox takes a fifth of
                    // its width and a third of its height, e.g. 1000x600 gives 200x200.
                    LoadingDialogInstance.Width = Application.Current.MainWindow.ActualWidth;
                    LoadingDialogInstance.Height = Application.Current.MainWindow.ActualHeight;
                    LoadingDialogInstance.dialogViewbox.Width = LoadingDialogInstance.Width / 5;
                    LoadingDialogInstance.dialogViewbox.Height = LoadingDialogInstance.Height / 3;
                    // While maximized, the window's Left and Top report its restored position, so
                    // the overlay is pinned to the screen origin instead.
                    if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
                    {
                        LoadingDialogInstance.Left = 0;
                        LoadingDialogInstance.Top = 0;
                    }
                    else
                    {
                        LoadingDialogInstance.Left = Application.Current.MainWindow.Left;
                        LoadingDialogInstance.Top = Application.Current.MainWindow.Top;
                    }
                    // The flag is set before ShowDialog because ShowDialog does not return until
                    // the dialog closes.
                    SetIsStartLoad(true);
                    LoadingDialogInstance.ShowDialog();
                });
            }
        }

        /// <summary>
        /// Called on every outcome of ClientConnect; clearing isConnecting first stops a pending
        /// popup from opening after the request has finished.
        /// </summary>
        public static void CloseWaiting(MainViewModel _vm)
        {
            isConnecting = false;
            if (LoadingDialogInstance != null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Close is marshalled to the UI thread, which owns the dialog.
                    LoadingDialogInstance?.Close();
                });
                SetIsStartLoad(false);
            }
            LoadingDialogInstance = null;
            // Both wizard buttons are enabled after any attempt, success or failure.
            _vm.SwitchPanelViewModel.VisabilityEnable(true, true);
        }

        private async Task<bool> PopUpWait()
        {
            Console.WriteLine(IsHttps);
            return true;
        }

        public async Task<bool> ClientConnect(string _user,string _password)
        {
            try
            {
                // Built from the current Ip, Port and scheme on each call, so edits on the connect
                // page take effect on the next attempt.
                HttpRequest httpRequest = new HttpRequest(_user, _password, this.Ip, this.Port, IsHttps);
                isConnecting = true;
                // Not awaited: the popup logic runs on a pool thread while the request proceeds.
                Task.Run(() => PopUpWaiting(_parent as MainViewModel));
                var response = await httpRequest.SendRequestAsync(httpRequest.m_CurrentUrl, HttpRequest.RequestMethod.GET, new StringContent(""));
                // 200 means no login is needed and 401 means the server wants credentials; both
                // count as a successful connection, while any other status is shown to the user
                // and returns false.
                if (response.statusCode == HttpStatusCode.OK)
                {
                    IsAuth = false;
                    CloseWaiting(_parent as MainViewModel);
                    return true;
                }
                else if (response.statusCode == HttpStatusCode.Unauthorized)
                {
                    //权限认证
                    IsAuth = true;
                    CloseWaiting(_parent as MainViewModel);
                    return true;
                }
                else
                {
                    Log4net.MessageErrShow(string.Format("{0}", response.statusCode), "网站连接失败！请检查网络状态.");
                    IsAuth = false;
                    CloseWaiting(_parent as MainViewModel);
                    return false;
                }
            }
            catch (Exception e)
            {
                Log4net.MessageErrShow(e.Message, "网站连接失败！请检查网络状态.");
                CloseWaiting(_parent as MainViewModel);
                return false;
            }
        }
    }
}
