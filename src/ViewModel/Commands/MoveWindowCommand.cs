using System.Windows;
using System.Windows.Input;

namespace WebGate.ViewModel.Commands
{
    class MoveWindowCommand : CommonCommand
    {
        private bool m_IsRegister;

        public void MouseButtonEventHandler(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                (sender as Window).DragMove();//使窗口具有鼠标拖动属性
            }
        }
    }
}
