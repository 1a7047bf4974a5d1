using System;
using System.Windows.Data;

namespace WebGate.ViewModel.Converter
{
    partial class BooleanConverter : IValueConverter
    {

    }
}
