/*
 * Builds the view-model graph at startup and shows the first window. One TargetConfigModel is
 * shared by the info, connect and WebGate view models. One TargetAuthModel is shared by the auth
 * and WebGate view models. One TargetDownloadingModel is shared by the downloading and unpack view
 * models, so each group reads and writes the same objects. Welcome is bound to MainViewModel, and
 * ChangeWindowAction later replaces it with a Setting window bound to WebGateViewModel.
 */
using System.Windows;
using WebGate.Model;
using WebGate.View;
using WebGate.View.Dialogs;
using WebGate.ViewModel;
using WebGate.ViewModel.Commands;

namespace WebGate
{
    /// <summary>
    /// 起動: ViewModelを組み立ててWelcomeを表示する
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MainViewModel mainvm = new MainViewModel();
            TargetConfigModel configmodel = new TargetConfigModel();
            TargetAuthModel authmodel = new TargetAuthModel();
            TargetDownloadingModel downloadingmodel = new TargetDownloadingModel();

            mainvm.TargetInfoViewModel = new TargetInfoViewModel(mainvm, configmodel);
            mainvm.TargetConnectViewModel = new TargetConnectViewModel(mainvm, configmodel);
            mainvm.TargetAuthViewModel = new TargetAuthViewModel(mainvm, authmodel);
            mainvm.TargetDownloadingViewModel = new TargetDownloadingViewModel(mainvm, downloadingmodel);
            mainvm.TargetUnpackViewModel = new TargetUnpackViewModel(mainvm, downloadingmodel);
            mainvm.WebGateViewModel = new WebGateViewModel(mainvm, configmodel, authmodel);
            mainvm.SwitchPanelViewModel = new SwitchPanelViewModel(mainvm, null);
            mainvm.MoveWindowCmd = new MoveWindowCommand();

            Welcome welcome = new Welcome { DataContext = mainvm };
            // MainWindow is pointed at Setting and Setting is shown before Welcome closes, so
            // closing Welcome never leaves the application without an open main window.
            mainvm.ChangeWindowAction = () =>
            {
                Setting setting = new Setting { DataContext = mainvm.WebGateViewModel };
                setting.Loaded += mainvm.WebGateViewModel.MonitorStart;
                setting.Activated += mainvm.WebGateViewModel.MonitorActived;
                // MonitorStop runs when Setting closes, pairing with MonitorStart on Loaded.
                setting.Closed += (s, args) => mainvm.WebGateViewModel.MonitorStop();
                MainWindow = setting;
                setting.Show();
                welcome.Close();
            };
            welcome.Show();
            mainvm.MoveWindowCmd.Execute(welcome);
        }
    }
}
