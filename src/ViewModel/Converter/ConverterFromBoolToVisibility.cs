/*
 * Maps true to Visible and false to Collapsed. ConvertBack returns true only for Visible, so
 * Hidden also maps back to false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WebGate.ViewModel.Converter
{
    /// <summary>
    /// 将bool值转化为XAML界面控制的Visibility
    /// </summary>
    class ConverterFromBoolToVisibility : IValueConverter  
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)//正向转换
        {
            // The value must be a bool; the unboxing cast throws for null or for any other type.
            if ((bool)value)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((Visibility)value == Visibility.Visible); //源是解包
        }

    }
}
