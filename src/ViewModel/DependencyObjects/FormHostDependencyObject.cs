/*
 * Lets a WindowsFormsHost take its Windows Forms child through the attached ContentControl
 * property: setting it runs PropertyChanged, which casts the host and the new value and puts that
 * value in Child.
 */
using System.Windows;
using System.Windows.Forms.Integration;

namespace WebGate.ViewModel.DependencyObjects
{
    public class FormHostDependencyObject : WindowsFormsHost
    {
        public static readonly DependencyProperty ContentControlProperty = 
            DependencyProperty.RegisterAttached("ContentControl", typeof(object), typeof(FormHostDependencyObject), new FrameworkPropertyMetadata("", PropertyChanged));

        public static void SetContentControl(UIElement element, object value)
        {
            element.SetValue(ContentControlProperty, value);
        }

        private static void PropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            FormHostDependencyObject formHostDependencyObject = (FormHostDependencyObject)dependencyObject;
            // The cast throws InvalidCastException unless the new value is a
            // System.Windows.Forms.Control or null.
            formHostDependencyObject.Child = (System.Windows.Forms.Control)e.NewValue;
        }
    }
}
