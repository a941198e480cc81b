/*
 * Code-behind for a user control loaded from its XAML, with a single focus handler that writes a
 * line to the console.
 */
using System;
using System.Windows;
using System.Windows.Controls;



namespace hc_browser_Settings2.View
{
    /// <summary>
    /// Interaktionslogik für RenameDeleteUc.xaml
    /// </summary>
    public partial class RenameDeleteUc : UserControl
    {
        public RenameDeleteUc()

        {
            InitializeComponent();
        }

        /// <summary>
        /// LostFocus bubbles, so this also runs whenever any child inside the control loses focus.
        /// </summary>
        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Hier");
        }
    }



}
