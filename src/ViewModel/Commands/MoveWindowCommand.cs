/*
 * Makes a window draggable. The first execution with a Window parameter subscribes
 * MouseLeftButtonDown to a handler that calls DragMove while the left button is held.
 */
using System.Windows;
using System.Windows.Input;

namespace WebGate.ViewModel.Commands
{
    class MoveWindowCommand : CommonCommand
    {
        private bool m_IsRegister;

        public MoveWindowCommand()
        {
            ExecuteAction += RegisterMove;
        }

        /// <summary>
        /// ウィンドウのドラッグ移動を一度だけ登録する
        /// </summary>
        private void RegisterMove(object parameter)
        {
            if (!m_IsRegister && parameter is Window)
            {
                (parameter as Window).MouseLeftButtonDown += MouseButtonEventHandler;
                // The flag stops later executions from adding a second handler, so one command
                // instance registers with at most one window.
                m_IsRegister = true;
            }
        }

        public void MouseButtonEventHandler(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                (sender as Window).DragMove();//使窗口具有鼠标拖动属性
            }
        }
    }
}
