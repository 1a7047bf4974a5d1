/*
 * Computes the width of each tab item from a TabControl passed as the first binding value. It
 * shares the control's ActualWidth minus 20 among the items and clamps the result between 20 and
 * 250.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace WebGate.ViewModel.Converter
{
    class TaskTabItemWidthMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any exception, such as one from a null first value, yields Binding.DoNothing.
            try
            {
                TabControl TaskTab = values[0] as TabControl;
                int count = TaskTab.Items.Count;   // 计算子页数量

                double newWidth = (TaskTab.ActualWidth - 20) / count;   //父窗口数这个参数需要精细调整。若减值小，则子窗口会不断伸长直到索引超过父窗口。
                // With one item or none, the width is left unchanged. For example, a width of 620
                // with 4 items gives 150, which is returned as 149, and 10 items give 60, returned
                // as 59.
                if (count >= 2)
                {
                    if (newWidth > 250)
                        return 250;
                    if (newWidth <= 21) //若小于等于20，则子窗口会将关闭按钮藏入
                        return 20d;
                    return newWidth - 1;     //若不减一，则子窗口内加之前的微小宽度会使加载出来的新页面覆盖原有的，只能看到上一页面
                }
                else return Binding.DoNothing;
            }
            catch (Exception) { return Binding.DoNothing; }
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
