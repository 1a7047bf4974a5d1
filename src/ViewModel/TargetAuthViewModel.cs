using WebGate.ViewModel.Commands;
using WebGate.Utility;
using WebGate.Model;
using System.Security;
using ProjectWin.Login;
using System.Windows;

namespace WebGate.ViewModel
{
    class TargetAuthViewModel : ViewModelBase
    {
        private ModelBase TargetModel;

        public string UserName
        {
            get
            {
                TargetAuthModel dmodel = TargetModel as TargetAuthModel;
                return dmodel.TargetUserName;
            }
        }
    }
}
