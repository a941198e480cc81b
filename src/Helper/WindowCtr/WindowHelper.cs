/*
 * Places another window over a WPF panel in the application's main window. SetWindow makes the
 * handle a child of the main window and moves and sizes it to the panel's bounds, while
 * SetPosition only repeats the move and resize, for use after layout changes. Panel bounds are
 * measured in device-independent units relative to the main window, scaled to pixels by the factor
 * from TransformToPixelsFactor and rounded. Both return without effect when there is no main
 * window.
 */
using System;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Windows.Media;
using Point = System.Windows.Point;

namespace hc_browser_Settings2.Helper.WindowCtr
{
    public class WindowHelper
    {
        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_ASYNCWINDOWPOS = 0x4000,
            SWP_DEFERERASE = 0x2000,
            SWP_DRAWFRAME = 0x0020,
            SWP_FRAMECHANGED = 0x0020,
            SWP_HIDEWINDOW = 0x0080,
            SWP_NOACTIVATE = 0x0010,
            SWP_NOCOPYBITS = 0x0100,
            SWP_NOMOVE = 0x0002,
            SWP_NOOWNERZORDER = 0x0200,
            SWP_NOREDRAW = 0x0008,
            SWP_NOREPOSITION = 0x0200,
            SWP_NOSENDCHANGING = 0x0400,
            SWP_NOSIZE = 0x0001,
            SWP_NOZORDER = 0x0004,
            SWP_SHOWWINDOW = 0x0040
        }

        [DllImport("user32", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("user32.dll", SetLastError = true)]

        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);

        public static void SetWindowPos(IntPtr handle, double posX, double posY,
            double sizeX, double sizeY)
        {
            // The doubles are truncated to int. A zero insert-after handle is HWND_TOP, and
            // because SWP_NOZORDER is not passed, the window is also raised to the top of the Z
            // order.
            SetWindowPos(handle, IntPtr.Zero, (int)posX, (int)posY, (int)sizeX, (int)sizeY, SetWindowPosFlags.SWP_SHOWWINDOW);
        }

        public static void SetChildWindow(IntPtr handle)
        {
            // The main window's HWND comes from WindowInteropHelper; with no main window the
            // handle keeps its parent.
            if (Application.Current.MainWindow != null)
                WindowHelper.SetParent(handle, new WindowInteropHelper(Application.Current.MainWindow).Handle);

        }

        public static void SetWindow(IntPtr handle, System.Windows.Controls.Panel panel)
        {
            if (Application.Current.MainWindow == null)
                return;

            // Offset of the panel's top-left corner inside the main window, in device-independent
            // units.
            var panelPosition = panel.TransformToAncestor(Application.Current.MainWindow).Transform(new Point(0, 0));
            SetChildWindow(handle);

            // The factor converts those units to pixels; it is 0 when no composition target is
            // found, which would collapse the window to zero size at the origin.
            TransformToPixelsFactor(panel, out double factorX, out double factorY);
            // Example at 150% scaling (factor 1.5): a panel at (10.5, 20) sized 100 by 50 maps to
            // position (16, 30) and size (150, 75), since 15.75 rounds away from zero to 16.
            WindowHelper.SetWindowPos(handle,
                Math.Round(factorX * panelPosition.X, MidpointRounding.AwayFromZero),
                Math.Round(factorY * panelPosition.Y, MidpointRounding.AwayFromZero),
                 Math.Round(factorX * panel.ActualWidth, MidpointRounding.AwayFromZero),
                Math.Round(factorY * panel.ActualHeight, MidpointRounding.AwayFromZero)
                );
        }


        public static void SetPosition(IntPtr handle, System.Windows.Controls.Panel panel)
        {
            if (Application.Current.MainWindow == null)
                return;

            var panelPosition = panel.TransformToAncestor(Application.Current.MainWindow).Transform(new Point(0, 0));

            TransformToPixelsFactor(panel, out double factorX, out double factorY);
            WindowHelper.SetWindowPos(handle,
                Math.Round(factorX * panelPosition.X, MidpointRounding.AwayFromZero),
                Math.Round(factorY * panelPosition.Y, MidpointRounding.AwayFromZero),
                 Math.Round(factorX * panel.ActualWidth, MidpointRounding.AwayFromZero),
                Math.Round(factorY * panel.ActualHeight, MidpointRounding.AwayFromZero)
                );
        }

        /// <summary>
        /// Gets a factor that you can use to transform units (1/96th of an inch) into pixels - including screen scaling
        /// </summary>
        /// <remarks>
        /// Net recommended method of transforming unit to pixels is via CompositionTarget.TryTransformToDevice
        /// but I need this quick method and I know that my units are always using system scaling
        /// 
        /// Use:  int pixels = (int)(unit * factor + 0.5);
        /// Or:  double pixels = unit * factor;
        /// </remarks>
        public static void TransformToPixelsFactor(Visual visual, out double factorX, out double factorY)
        {
            // Both factors stay 0 if neither source offers a composition target.
            factorX = 0;
            factorY = 0;
            var source = PresentationSource.FromVisual(visual);

            if (source != null)
            {
                if (source.CompositionTarget != null)
                {
                    var m = source.CompositionTarget.TransformToDevice;
                    factorX = m.M11;
                    factorY = m.M22;
                }
            }
            else
            {
                // A visual that is not yet shown has no source, so a temporary HwndSource supplies
                // the system DPI transform and is disposed at once.
                using (HwndSource hwndSource = new HwndSource(new HwndSourceParameters()))
                {
                    if (hwndSource.CompositionTarget != null)
                    {
                        var m = hwndSource.CompositionTarget.TransformToDevice;
                        factorX = m.M11;
                        factorY = m.M22;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the factor method, this one reads CompositionTarget without a null check and
        /// truncates instead of rounding.
        /// </summary>
        public static void TransformToPixels(Visual visual, double unitX, double unitY, out int pixelX, out int pixelY)
        {
            Matrix matrix;

            PresentationSource source = PresentationSource.FromVisual(visual);

            if (source != null)
                matrix = source.CompositionTarget.TransformToDevice;
            else
            {
                using HwndSource hwndSource = new HwndSource(new HwndSourceParameters());
                matrix = hwndSource.CompositionTarget.TransformToDevice;
            }

            // M11 and M22 are the horizontal and vertical scale; e.g. 1.25 times 101 units gives
            // 126.25, truncated to 126 pixels.
            pixelX = (int) (matrix.M11 * unitX);
            pixelY = (int) (matrix.M22 * unitY);
        }
    }
}
