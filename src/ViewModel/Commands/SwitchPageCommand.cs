namespace WebGate.ViewModel.Commands
{
    /// <summary>
    /// 切换首页、网页和远程桌面
    /// </summary>
    class SwitchPageCommand : CommonCommand
    {
    }
}
