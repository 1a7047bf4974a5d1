/*
 * Shows the About dialog modally and makes the application's active window its owner.
 */
using System.Linq;
using System.Windows;
using WebGate.View.Dialogs;

namespace WebGate.ViewModel.Commands
{
    class AboutCommand : CommonCommand
    {
        public AboutCommand() : base(null)
        {
            ExecuteAction += AboutShow; 
        }

        private void AboutShow(object parameter)
        {
            About About = new About();
            var WindowOpened = Application.Current.Windows.OfType<Window>();
            // SingleOrDefault yields null when no window is active, which leaves the dialog
            // without an owner.
            Window CurrentWindow = WindowOpened.SingleOrDefault(x => x.IsActive);   //System.Linq获取当前活动窗口
            About.Owner = CurrentWindow;
            About.ShowDialog();
        }

    }
}
