using System;
using System.Windows;
using System.Windows.Input;
using hc_browser_Settings2.Helper.WindowCtr;


namespace hc_browser_Settings2
{
    /// <summary>
    ///     Interaction logic for LiveWindow.xaml
    /// </summary>
    public partial class LiveWindow : Window
    {
        public LiveWindow()
        {
            InitializeComponent();
            // Double-click centres the window instead of maximising it, because maximising is
            // turned off.
            var wr = new WindowResizeAndMaximized(this);
            wr.EnableMaximized = false;
            wr.EnableDoubleClickToCenter = true;

            // All three events share one handler so the border always follows both focus and
            // window state.
            Activated += windowActivete;
            Deactivated += windowActivete;
            StateChanged += windowActivete;
        }

        private void btnClose(object a, MouseButtonEventArgs e)
        {
            Close();
        }

        private void focusDummy(object a, MouseButtonEventArgs e)
        {
            // Clicking anywhere on the window moves keyboard focus to the zero-sized box, which
            // takes focus away from the input controls.
            Keyboard.Focus(FocusDummy);
        }


        private void windowActivete(object sender, EventArgs a)
        {
            windowActiveVisSet();
        }

        private void windowActiveVisSet()
        {
            if (IsActive)
            {
                WindowActive.Visibility = Visibility.Visible;
                // The border is hidden when the window is maximised, even while it is active.
                if (WindowState == WindowState.Maximized)
                    WindowActive.Visibility = Visibility.Hidden;
            }
            else
            {
                WindowActive.Visibility = Visibility.Hidden;
            }
        }
    }
}
