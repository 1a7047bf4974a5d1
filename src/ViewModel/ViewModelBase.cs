/*
 * Base for the view models: it keeps the parent view model and model passed at construction and
 * raises PropertyChanged for bindings.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WebGate.Model;
using WebGate.Utility;

namespace WebGate.ViewModel
{
    class ViewModelBase : INotifyPropertyChanged
    {
        protected ViewModelBase _parent;
        protected ModelBase _pmodel;

        public ViewModelBase(ViewModelBase _vm, ModelBase _model)
        {
            _parent = _vm;
            _pmodel = _model;
        }

        /// <summary>
        /// イベントプロパティ
        /// </summary>
        #region Event Property

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name; subclasses pass "" instead, which
        /// notifies all properties.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Event Property
    }
}
