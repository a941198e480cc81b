/*
 * Selection window that closes as soon as it loses activation, like a popup dismissed by clicking
 * elsewhere. While it is active and not maximized it shows the WindowActive element; in every
 * other case that element is hidden.
 */
using System;
using System.Windows;
using hc_browser_Settings2.Helper.WindowCtr;

namespace hc_browser_Settings2.View
{
    /// <summary>
    /// Interaktionslogik für SettingSelectionWindow.xaml
    /// </summary>
    public partial class SettingSelectionWindow
    {
        public SettingSelectionWindow()
        {
            InitializeComponent();
            // The window is its own DataContext, so XAML bindings resolve against the window's own
            // properties.
            DataContext = this;
            new WindowResizeAndMaximized(this);
            Activated += ActivatedEvent;
            Deactivated += DeactivatedEvent;
        }

        private void ActivatedEvent(object sender, EventArgs a)
        {
            PainterAndFocus();
        }

        private void DeactivatedEvent(object sender, EventArgs a)
        {
            // Any deactivation closes the window, including switching to another application.
            Close();
        }

        // Painter
        private void PainterAndFocus()
        {
            if (IsActive)
            {
                WindowActive.Visibility = Visibility.Visible;
                if (WindowState == WindowState.Maximized)
                {
                    WindowActive.Visibility = Visibility.Hidden;
                }
            }

            else
                WindowActive.Visibility = Visibility.Hidden;
        }
    }
}
