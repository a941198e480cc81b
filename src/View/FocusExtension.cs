/*
 * Attached bool property that lets a binding move keyboard focus: when IsFocused becomes true on
 * an element, that element's Focus method is called.
 */
using System.Windows;

namespace hc_browser_Settings2.View
{
    public static class FocusExtension
    {
        /// <summary>
        /// Because the default is false and only changes raise the callback, setting true a second
        /// time has no effect until the value has gone back to false.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusExtension),
                new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));


        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast requires the property to be attached to a UIElement.
            var uie = (UIElement)d;
            if ((bool)e.NewValue)
            {
                uie.Focus(); // Don't care about false values.
            }
        }


    }
}
