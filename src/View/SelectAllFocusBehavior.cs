using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace hc_browser_Settings2.View
{
    // Manchmal will man beim Fokussieren automatisch eine Textbox oder Passwort Textbox markieren (selektieren)
    public class SelectAllFocusBehavior
    {
        /// <summary>
        /// This selects all text in a TextBox or PasswordBox when focus arrives, including focus
        /// from a mouse click.
        /// </summary>
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(SelectAllFocusBehavior),
                new FrameworkPropertyMetadata(false, OnEnablePropertyChanged));

        public static bool GetEnable(FrameworkElement frameworkElement)
        {
            return (bool)frameworkElement.GetValue(EnableProperty);
        }

        public static void SetEnable(FrameworkElement frameworkElement, bool value)
        {
            frameworkElement.SetValue(EnableProperty, value);
        }

        /// <summary>
        /// Attaching or detaching the handlers follows the bool. Setting true twice raises no
        /// second change, so a handler is never added twice.
        /// </summary>
        private static void OnEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if(element == null) return;
            if(! (e.NewValue is bool)) return;

            if ((bool)e.NewValue)
            {
                element.GotFocus += SelectAll;
                element.PreviewMouseDown += IgnoreMouseButton;
            }
            else
            {
                element.GotFocus -= SelectAll;
                element.PreviewMouseDown -= IgnoreMouseButton;
            }
        }

        private static void SelectAll(object sender, RoutedEventArgs e)
        {
            // OriginalSource is used so that the property can also sit on a container and select
            // text in the box inside it.
            var focusedElement = e.OriginalSource as FrameworkElement;
            switch (focusedElement)
            {
                case TextBox textBox:
                    textBox.SelectAll();
                    break;

                case PasswordBox passwordBox:
                    passwordBox.SelectAll();
                    break;
            }
        }

        // 1) Vermutlich, damit das GotFocus funktioniert muss er auch eine Mausaktion machen können. 
        private static void IgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var uiElement = sender as FrameworkElement;
            // Once focus is inside, clicks pass through normally so the caret can be placed.
            if (uiElement == null || uiElement.IsKeyboardFocusWithin) return;

            // focus the element, and don't send the event on
            e.Handled = true;
            // NOTE the Handled flag STOPS THE EVENT from being handled - need to call Focus manually
            uiElement.Focus();
        }
    }
}
