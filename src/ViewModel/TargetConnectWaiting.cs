/*
 * View model for the waiting dialog: from construction it polls on a pool thread and reveals the
 * cancel control once a minute has passed, unless the dialog's Closed event sets the stop flag
 * first.
 */
using System;
using System.Threading.Tasks;
using WebGate.Model;
using WebGate.ViewModel.Commands;
using System.Windows.Input;

namespace WebGate.ViewModel
{
    class TargetConnectWaiting : ViewModelBase
    {
        private bool CancelThread { get; set; }
        public ICommand CancelWaitingCommand { get; set; }
        private bool m_IsCancelVisble = false;
        public bool IsCancelVisble
        {
            get { return m_IsCancelVisble; }
            private set
            {
                m_IsCancelVisble = value;
                OnPropertyChanged("");
            }
        }
        private DateTime StartConnectTime;

        public TargetConnectWaiting(ViewModelBase _vm,ModelBase _model):base(_vm, _model)
        {
            CancelWaitingCommand = new CancelWaitingCommand(_vm);
            IsCancelVisble = false;
            CancelThread = false;
            StartConnectTime = DateTime.Now;
            // The async void method returns at its first await, so the constructor does not wait
            // for the loop.
            CancelWaiting();
        }

        public void Cancel(object sender, EventArgs e)
        {
            CancelThread = true;
        }

        private async void CancelWaiting()
        {
            await Task.Run(() =>
            {
                while (!CancelThread)
                {
                    // Checked about every 50 ms; after 60 seconds IsCancelVisble is set once and
                    // the loop exits, so the cancel control stays visible from then on.
                    if ((DateTime.Now - StartConnectTime)>TimeSpan.FromSeconds(60))
                    {
                        IsCancelVisble = true;
                        break;
                    }

                    System.Threading.Thread.Sleep(50);
                }
            });
        }
    }
}
