using System.Windows;
using System.Windows.Input;

namespace hc_browser_Settings2.Helper.WindowCtr
{
    /// <summary>
    /// Lets a borderless window be dragged by its MoveAreaPanel. A double click there maximizes or
    /// restores the window, or centres it on the work area when EnableDoubleClickToCenter is set.
    /// </summary>
    public class WindowResizeAndMaximized
    {
        private readonly Window _window;

        public bool EnableMaximized { get; set; } = true;
        public bool EnableDoubleClickToCenter { get; set; }

        public WindowResizeAndMaximized(Window window)
        {
            _window = window;
            ((UIElement)window.FindName("MoveAreaPanel")).MouseLeftButtonDown += MoveAreaMouseLeftButtonDown;
        }

        private void MoveAreaMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount < 2)
            {
                _window.DragMove();
                return;
            }

            if (EnableDoubleClickToCenter)
            {
                var area = SystemParameters.WorkArea;
                _window.Left = area.Left + (area.Width - _window.ActualWidth) / 2;
                _window.Top = area.Top + (area.Height - _window.ActualHeight) / 2;
            }
            else if (EnableMaximized)
            {
                _window.WindowState = _window.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            }
        }
    }
}
