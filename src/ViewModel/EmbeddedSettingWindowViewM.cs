/*
 * Wraps a BrowserWindow for editing and fills in any size or position that is still unset. Unset
 * values are NaN: heights and widths take the primary screen's size, and positions take 0. This
 * applies to both the window and the browser area. A command opens a file dialog and stores the
 * chosen path in ImagesPath.
 */
using brarenex.browser.Settings;
using brarenex.browser.Settings.Interface;
using Microsoft.Win32;
using System;
using System.Windows;

namespace hc_browser_Settings2.ViewModel
{
    public class EmbeddedSettingWindowViewM : ViewModelBase
    {
        private BrowserWindow _BrowserWindow;
        public BrowserWindow BrowserWindow { get => _BrowserWindow; set => SetProperty(ref _BrowserWindow, value); }
        /// <summary>
        /// Handle of the browser window that the live view docks to its window.
        /// </summary>
        public IntPtr BrowserWindowHandle { get; set; }
        public EmbeddedSettingWindowViewM(BrowserWindow browserWindow) {
            BrowserWindow = browserWindow;
            // For example, on a 1920×1080 primary screen a NaN WindowHeight becomes 1080. The int
            // cast drops any fractional part of the device-independent size.
            if (Double.IsNaN(BrowserWindow.WindowHeight)) { BrowserWindow.WindowHeight = (int)System.Windows.SystemParameters.PrimaryScreenHeight; }
            if (Double.IsNaN(BrowserWindow.WindowWidth)) { BrowserWindow.WindowWidth = (int)System.Windows.SystemParameters.PrimaryScreenWidth; }
            if (Double.IsNaN(BrowserWindow.WindowPosX)) { BrowserWindow.WindowPosX = 0; }
            if (Double.IsNaN(BrowserWindow.WindowPosY)) { BrowserWindow.WindowPosY = 0; }
            if (Double.IsNaN(BrowserWindow.BrowserHeight)) { BrowserWindow.BrowserHeight = (int)System.Windows.SystemParameters.PrimaryScreenHeight; }
            if (Double.IsNaN(BrowserWindow.BrowserWidth)) { BrowserWindow.BrowserWidth = (int)System.Windows.SystemParameters.PrimaryScreenWidth; }
            if (Double.IsNaN(BrowserWindow.BrowserPosX)) { BrowserWindow.BrowserPosX = 0; }
            if (Double.IsNaN(BrowserWindow.BrowserPosY)) { BrowserWindow.BrowserPosY = 0; }
        }

        /// <summary>
        /// If the dialog is cancelled, OpenFile returns the current ImagesPath, so the assignment
        /// writes back the same value.
        /// </summary>
        public System.Windows.Input.ICommand ImagesFileSelect { get { return new RelayCommand(a => BrowserWindow.ImagesPath = OpenFile(BrowserWindow.ImagesPath, "folder files|*.folder"), a => true); } }

        /// <summary>
        /// Returns the selected path only when ShowDialog returns true, and returns oldFile
        /// otherwise. An empty filter leaves the dialog's default filter in place.
        /// </summary>
        public static string OpenFile(string oldFile, string filter = "")
        {
            Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
            if (filter != "")
            {
                op.Filter = filter;
            }

            op.Title = "Open File";
            if (op.ShowDialog() == true)
                return op.FileName;
            return oldFile;
        }
    }

}
