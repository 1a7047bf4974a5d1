using System.Windows;
using System.Windows.Input;
using WebGate.Utility;
using WebGate.Model;

namespace WebGate.ViewModel
{
    class SwitchPanelViewModel : ViewModelBase
    {
        private object _navigatePage = null;
        public object NavigatePage { get { return _navigatePage; } }

        public WindowsNavigate WindowsNavigate { get; set; }

        private bool m_nextButtonEnable = false;
        public bool NextButtonEnable { get { return m_nextButtonEnable; } }
        private bool m_backButtonEnable = false;
        public bool BackButtonEnable { get { return m_backButtonEnable; } }
        private bool m_backButtonVisability = false;
        public bool BackButtonVisability
        {
            get { return m_backButtonVisability; }
            set
            {
                m_backButtonVisability = value;
                OnPropertyChanged("");
            }
        }

        public ICommand SwitchCommand { get; set; }
        public ICommand BackCommand { get; set; }
        public ICommand QuitCommand { get; set; }
        public ICommand MenuCommand { get; set; }
    }
}
