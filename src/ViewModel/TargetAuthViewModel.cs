/*
 * Exposes the user name and password stored on a TargetAuthModel to the login page; the model
 * given to the constructor must be a TargetAuthModel or both properties throw.
 */
using WebGate.ViewModel.Commands;
using WebGate.Utility;
using WebGate.Model;
using System.Security;
using System.Windows;

namespace WebGate.ViewModel
{
    class TargetAuthViewModel : ViewModelBase
    {
        private TargetAuthModel TargetModel;

        public TargetAuthViewModel(ViewModelBase _vm, ModelBase _model) : base(_vm, _model)
        {
            TargetModel = _model as TargetAuthModel;
        }

        public string UserName
        {
            get
            {
                return TargetModel.TargetUserName;
            }
            set
            {
                TargetModel.TargetUserName = value;
                OnPropertyChanged("");
            }
        }

        public string PassWord
        {
            get
            {
                return TargetModel.TargetPassWord;
            }
            set
            {
                // The setter raises no notification; it is fed from the PasswordBox handler in
                // Welcome rather than from a binding.
                TargetModel.TargetPassWord = value;
            }
        }
    }
}
