/*
 * Window code-behind whose constructor only loads its XAML layout.
 */
using System.Windows;

namespace WebGate.View.Dialogs
{
    /// <summary>
    /// 接続待ち画面
    /// </summary>
    public partial class ConnectWaiting : Window
    {
        public ConnectWaiting()
        {
            InitializeComponent();
        }
    }
}
