/*
 * Command that, when executed, passes a fixed short error text and a longer advice text about a
 * failed extraction to Log4net.MessageInfoShow; the advice points to permissions or UAC.
 */
using WebGate.Utility;

namespace WebGate.ViewModel.Commands
{
    class ShowDownloadingFailedCommand : CommonCommand
    {
        public ShowDownloadingFailedCommand()
        {
            ExecuteAction += ShowFailedInfo;
        }

        /// <summary>
        /// 显示解压失败信息
        /// </summary>
        /// <param name="parameter"></param>
        private void ShowFailedInfo(object parameter)
        {
            string log = "解压文件失败，请检查权限或UAC功能\n或将解压包重新解压并放置于Client目录下";
            string err = "解压文件失败，权限不足或UAC功能";
            Log4net.MessageInfoShow(err, log);
        }
    }
}
