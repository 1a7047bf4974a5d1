/*
 * When executed, it hands its view model, cast to MainViewModel, to the static
 * TargetConnectViewModel.CloseWaiting; the command parameter is ignored.
 */
namespace WebGate.ViewModel.Commands
{
    /// <summary>
    /// 接続待ち画面を閉じる
    /// </summary>
    class CancelWaitingCommand : CommonCommand
    {
        public CancelWaitingCommand(ViewModelBase _vm) : base(_vm)
        {
            ExecuteAction += CancelWaiting;
        }

        private void CancelWaiting(object parameter)
        {
            // The as cast yields null when the view model is not a MainViewModel.
            TargetConnectViewModel.CloseWaiting(_viewmodel as MainViewModel);
        }
    }
}
