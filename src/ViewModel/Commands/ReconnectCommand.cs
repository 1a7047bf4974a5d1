/*
 * Restarts monitoring for a WebGateViewModel after the user confirms. It refuses with a message
 * when fewer than 60 seconds have passed since startDispatcherTime. The restart runs in order: the
 * flags are set, then MonitorStop, a one-second pause, MonitorInit, GetChildHandle and finally the
 * ReloadAllBrowser notice.
 */
using System;
using System.Threading;
using WebGate.Utility;
using WebGate.ViewModel.DependencyObjects;

namespace WebGate.ViewModel.Commands
{
    class ReconnectCommand : CommonCommand
    {
        public ReconnectCommand(ViewModelBase _vm) : base(_vm)
        {
            ExecuteAction += Reconnect;
        }

        /// <summary>
        /// 直接获取之前连接的IP信息重新连接
        /// </summary>
        /// <param name="parameter"></param>
        private void Reconnect(object parameter)
        {
            // The 60-second check applies only to a WebGateViewModel; for example, a call made 45
            // seconds after startDispatcherTime stops here.
            if (_viewmodel is WebGateViewModel && DateTime.Now-(_viewmodel as WebGateViewModel).startDispatcherTime < TimeSpan.FromSeconds(60))
            {
                string log = "您距上一次程序初始化连接时间不满60s，请耐心等待";
                string err = "网络初始化未超时";
                Log4net.MessageInfoShow(err, log);
                return ;
            }
            if (!Log4net.MessageInfoJudge("你确定要重新连接吗？"))
            {
                return;
            }
            if (_viewmodel is WebGateViewModel)
            {
                    (_viewmodel as WebGateViewModel).IsMonitorStart = false;
                    (_viewmodel as WebGateViewModel).IsTurnToHome = true;
              
                    (_viewmodel as WebGateViewModel).MonitorStop();
       
                    // Blocks the thread running the command for one second between stopping and
                    // reinitialising.
                    Thread.Sleep(1000);

                    (_viewmodel as WebGateViewModel).MonitorInit();

                    (_viewmodel as WebGateViewModel).GetChildHandle();

                    WebBrowserDependencyObject.ReloadAllBrowser();
            }
        }
    }
}
