/*
 * Code-behind for the wizard window: it relays the window's Closed event to the main view model
 * and pushes typed passwords into the authentication view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WebGate.ViewModel;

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
            (DataContext as MainViewModel).OnClose(sender, e);
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Password is not a dependency property, so it cannot be bound in XAML and is copied
            // here on every change instead.
            PasswordBox passwordBox = sender as PasswordBox;
            (passwordBox.DataContext as TargetAuthViewModel).PassWord = passwordBox.Password;
        }
    }
}
