using System;
using System.Windows;
using System.Windows.Controls;

namespace WebGate.View.Dialogs
{
    /// <summary>
    /// Welcome.xaml 的交互逻辑
    /// </summary>
    public partial class Welcome : Window
    {
        public Welcome()
        {
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
        }
    }
}
