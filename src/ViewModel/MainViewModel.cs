/*
 * Root view model that holds one instance of each wizard-page view model so they can reach one
 * another through it, and stops the download and unpack worker threads when the window closes.
 */
using System;
using System.Windows.Input;
using WebGate.Model;

namespace WebGate.ViewModel
{
    class MainViewModel : ViewModelBase
    {
        public SwitchPanelViewModel SwitchPanelViewModel { get; set; }
        public TargetInfoViewModel TargetInfoViewModel { get; set; }
        public TargetConnectViewModel TargetConnectViewModel { get; set; }
        public TargetAuthViewModel TargetAuthViewModel { get; set; }
        public TargetDownloadingViewModel TargetDownloadingViewModel { get; set; }
        public TargetUnpackViewModel TargetUnpackViewModel { get; set; }
        public WebGateViewModel WebGateViewModel { get; set; }
        public ICommand MoveWindowCmd { get; set; }
        /// <summary>
        /// Invoked by SwitchPanelViewModel after the Downloading step to switch windows; it must be
        /// assigned before that step or the call throws.
        /// </summary>
        public Action ChangeWindowAction { get; set; }

        public MainViewModel() : base(null, null)
        {
        }

        /// <summary>
        /// Called from the window's Closed handler; both child view models must already be
        /// assigned, as they are dereferenced directly.
        /// </summary>
        public void OnClose(object sender, EventArgs e)
        {
            TargetDownloadingViewModel.KillThread();
            TargetUnpackViewModel.KillThread();
        }
    }
}
