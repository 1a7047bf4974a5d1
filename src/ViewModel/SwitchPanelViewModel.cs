/*
 * Drives the connection wizard as a small state machine: WindowsNavigate records the current step
 * and NavigatePage holds the view model shown for it. Next runs SwitchPanel, which copies the
 * chosen address into the connect view model, probes the server, routes to the login page on a
 * 401, bookmarks the address and starts the download, then hands over to the main window. Back
 * returns to the first page. Button state is published by raising a change notification with an
 * empty name, which refreshes every binding.
 */
using System.Windows;
using System.Windows.Input;
using WebGate.Utility;
using WebGate.Model;
using WebGate.ViewModel.Commands;

namespace WebGate.ViewModel
{
    class SwitchPanelViewModel : ViewModelBase
    {
        private object _navigatePage = null;
        public object NavigatePage { get { return _navigatePage; } }

        public WindowsNavigate WindowsNavigate { get; set; }

        private bool m_nextButtonEnable = false;
        public bool NextButtonEnable { get { return m_nextButtonEnable; } }
        private bool m_backButtonEnable = false;
        public bool BackButtonEnable { get { return m_backButtonEnable; } }
        private bool m_backButtonVisability = false;
        public bool BackButtonVisability
        {
            get { return m_backButtonVisability; }
            set
            {
                m_backButtonVisability = value;
                OnPropertyChanged("");
            }
        }

        public ICommand SwitchCommand { get; set; }
        public ICommand BackCommand { get; set; }
        public ICommand QuitCommand { get; set; }
        public ICommand MenuCommand { get; set; }

        /// <summary>
        /// The constructor reads TargetInfoViewModel from the parent, so the parent must be a
        /// MainViewModel whose TargetInfoViewModel is set before this is built.
        /// </summary>
        public SwitchPanelViewModel(ViewModelBase _vm, ModelBase _model) : base(_vm, _model)
        {
            MainViewModel mainvm = _vm as MainViewModel;
            SwitchCommand = new CommonCommand(this) { ExecuteAction = SwitchPanel };
            BackCommand = new CommonCommand(this) { ExecuteAction = BackPanel };
            QuitCommand = new ApplicationQuitCommand();
            MenuCommand = new LanguageCommand(mainvm.TargetInfoViewModel);
            Navigate(WindowsNavigate.Init, mainvm.TargetInfoViewModel);
            VisabilityEnable(true, false);
        }

        public void VisabilityEnable(bool _next, bool _back)
        {
            m_nextButtonEnable = _next;
            m_backButtonEnable = _back;
            OnPropertyChanged("");
        }

        private void Navigate(WindowsNavigate _navigate, object _page)
        {
            WindowsNavigate = _navigate;
            _navigatePage = _page;
            // The Back button is shown on every step except the initial one, which has nothing to
            // go back to.
            BackButtonVisability = (_navigate != WindowsNavigate.Init);
        }

        /// <summary>
        /// 次へ: 現在の画面から次の画面へ遷移する
        /// </summary>
        private async void SwitchPanel(object parameter)
        {
            MainViewModel mainvm = _parent as MainViewModel;
            TargetConnectViewModel connectvm = mainvm.TargetConnectViewModel;
            switch (WindowsNavigate)
            {
                // Carries the address picked on the info page into the connect page; those setters
                // validate, so an invalid IP or port leaves the previous value in place.
                case WindowsNavigate.Init:
                    connectvm.Ip = mainvm.TargetInfoViewModel.TargetIp;
                    connectvm.Port = mainvm.TargetInfoViewModel.TargetPort;
                    Navigate(WindowsNavigate.CreateTarget, connectvm);
                    break;
                // CreateTarget and Authority share one path, so after a 401 the user comes back
                // here with credentials from the login page and the same request is retried.
                case WindowsNavigate.CreateTarget:
                case WindowsNavigate.Authority:
                    string user = mainvm.TargetAuthViewModel.UserName;
                    string password = mainvm.TargetAuthViewModel.PassWord;
                    // A failed attempt stays on the current page; ClientConnect has already shown
                    // the error and re-enabled the buttons.
                    if (!await connectvm.ClientConnect(user, password))
                    {
                        break;
                    }
                    // A 401 response sends the user to the login page; the next click retries with
                    // the entered credentials.
                    if (connectvm.IsAuth)
                    {
                        Navigate(WindowsNavigate.Authority, mainvm.TargetAuthViewModel);
                        break;
                    }
                    TargetConfigModel bookmark = new TargetConfigModel { BookMarkName = connectvm.Ip + ":" + connectvm.Port, TargetIp = connectvm.Ip, TargetPort = connectvm.Port };
                    // The address is added to the on-screen list only when AddInfo returns true,
                    // keeping the list in step with the stored bookmarks.
                    if (IpBookmark.Get().AddInfo(bookmark))
                    {
                        mainvm.TargetInfoViewModel.TargetBookMarkCollection.Add(bookmark);
                    }
                    Navigate(WindowsNavigate.Downloading, mainvm.TargetDownloadingViewModel);
                    // Both buttons are disabled while the download runs.
                    VisabilityEnable(false, false);
                    mainvm.TargetDownloadingViewModel.StartDownload(new HttpRequest(user, password, connectvm.Ip, connectvm.Port, connectvm.IsHttps));
                    break;
                case WindowsNavigate.Downloading:
                    // The state changes before ChangeWindowAction runs, so a further click matches
                    // no case and does nothing.
                    WindowsNavigate = WindowsNavigate.MainWindowShow;
                    mainvm.ChangeWindowAction();
                    break;
            }
        }

        /// <summary>
        /// 戻る: 初期画面へ戻る
        /// </summary>
        private void BackPanel(object parameter)
        {
            // Back from any step resets to the info page and its button state.
            Navigate(WindowsNavigate.Init, (_parent as MainViewModel).TargetInfoViewModel);
            VisabilityEnable(true, false);
        }
    }
}
