/*
 * Sets WebGateViewModel.SelectMainPage to the integer value of a TabControlPageNo parameter; any
 * other parameter type or view model is ignored.
 */
namespace WebGate.ViewModel.Commands
{
    /// <summary>
    /// 切换首页、网页和远程桌面
    /// </summary>
    class SwitchPageCommand : CommonCommand
    {
        public SwitchPageCommand(ViewModelBase _vm) : base(_vm)
        {
            ExecuteAction += SwitchPage;
        }

        private void SwitchPage(object parameter)
        {
            if (_viewmodel is WebGateViewModel && parameter is Utility.TabControlPageNo)
            {
                (_viewmodel as WebGateViewModel).SelectMainPage = (int)(Utility.TabControlPageNo)parameter;
            }
        }
    }
}
