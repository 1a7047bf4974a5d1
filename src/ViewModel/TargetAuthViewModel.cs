using WebGate.ViewModel.Commands;
using WebGate.Utility;
using WebGate.Model;
using System.Security;
using System.Windows;

namespace WebGate.ViewModel
{
    class TargetAuthViewModel : ViewModelBase
    {
        private ModelBase TargetModel;

        public TargetAuthViewModel(ViewModelBase _vm, ModelBase _model) : base(_vm, _model)
        {
            TargetModel = _model;
        }

        public string UserName
        {
            get
            {
                TargetAuthModel dmodel = TargetModel as TargetAuthModel;
                return dmodel.TargetUserName;
            }
            set
            {
                TargetAuthModel dmodel = TargetModel as TargetAuthModel;
                dmodel.TargetUserName = value;
                OnPropertyChanged("");
            }
        }

        public string PassWord
        {
            get
            {
                TargetAuthModel dmodel = TargetModel as TargetAuthModel;
                return dmodel.TargetPassWord;
            }
            set
            {
                TargetAuthModel dmodel = TargetModel as TargetAuthModel;
                dmodel.TargetPassWord = value;
            }
        }
    }
}
