/*
 * Base ICommand whose Execute passes its parameter to the ExecuteAction delegate that subclasses
 * attach in their constructors. CanExecute returns true in every case. The optional view model
 * given to the constructor is kept for subclasses to act on.
 */
using System;
using System.Windows.Input;

namespace WebGate.ViewModel.Commands
{
    /// <summary>
    /// 处理按钮命令抽象类
    /// </summary>
    class CommonCommand : ICommand //处理按钮抽象父类
    {
        public Action<object> ExecuteAction { get; set; }
        public Func<object, bool> CanExcuteFunc { get; set; }

        public event EventHandler CanExecuteChanged;

        protected readonly ViewModelBase _viewmodel;

        public CommonCommand(ViewModelBase _vm)
        {
            _viewmodel = _vm;
        }

        public CommonCommand()
        {
        }

        public bool CanExecute(object parameter)
        {
            return true;//如果按钮不可按时，button自动灰
        }

        public void Execute(object parameter)
        {
            if (ExecuteAction == null)
            {
                return;//等效与buttonhandle,给button一个不是null的handle
            }
            ExecuteAction(parameter);//启动相应的处理
        }
    }
}
