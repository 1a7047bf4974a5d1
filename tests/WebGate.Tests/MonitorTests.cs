using WebGate.Model;
using WebGate.Utility;
using WebGate.ViewModel;
using Xunit;

namespace WebGate.Tests
{
    public class MonitorTests
    {
        /// <summary>
        /// Joins WebGateViewModel with the shared models as App does.
        /// </summary>
        private static WebGateViewModel Join(TargetConfigModel config)
        {
            TargetAuthModel auth = new TargetAuthModel { TargetUserName = "admin", TargetPassWord = "secret" };
            return new WebGateViewModel(new MainViewModel(), config, auth);
        }

        /// <summary>
        /// MonitorStart's second half, InitWebView2, reaches WebBrowserDependencyObject, whose WebView2
        /// field cannot load under Mono; its first half, MonitorInit, is what is run here.
        /// </summary>
        [Fact]
        public void MonitorInitHostsTheRuntimeOfTheSharedTargetAndStopClearsIt()
        {
            TargetConfigModel config = new TargetConfigModel { TargetIp = "127.0.0.1", TargetPort = "8443", CurrentLanguage = "ja" };
            WebGateViewModel vm = Join(config);

            vm.MonitorInit();

            Assert.Equal("127.0.0.1", vm.Ip);
            Assert.Equal("8443", vm.Port);
            Assert.Equal("admin", vm.User);
            Assert.Equal("secret", vm.PassWord);
            Assert.Equal("ja", config.CurrentLanguage);
            Assert.NotNull(vm.MonitorWin);

            vm.MonitorStop();
            Assert.Null(vm.MonitorWin);
        }

        [Fact]
        public void SwitchPageSelectsTheTabAndTurnToHomeGoesBack()
        {
            WebGateViewModel vm = Join(new TargetConfigModel());

            vm.SwitchPageCmd.Execute(TabControlPageNo.MemoryStatistics);
            Assert.Equal((int)TabControlPageNo.MemoryStatistics, vm.SelectMainPage);

            vm.IsTurnToHome = true;
            Assert.Equal((int)TabControlPageNo.HomePage, vm.SelectMainPage);
        }
    }
}
