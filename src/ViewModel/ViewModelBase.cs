using System.ComponentModel;
using WebGate.Model;
using WebGate.Utility;

namespace WebGate.ViewModel
{
    class ViewModelBase : INotifyPropertyChanged
    {
        protected ViewModelBase _parent;
        protected ModelBase _pmodel;

        /// <summary>
        /// イベントプロパティ
        /// </summary>
        #region Event Property

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Event Property
    }
}
