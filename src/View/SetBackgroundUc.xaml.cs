/*
 * Code-behind for a user control built from its XAML. Its mouse-down handler has an empty body and
 * does not mark the event handled, so the event keeps routing.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace hc_browser_Settings2.View
{
    /// <summary>
    ///     Interaktionslogik für SetBackgroundUc.xaml
    /// </summary>
    public partial class SetBackgroundUc : UserControl
    {
        public SetBackgroundUc()
        {
            InitializeComponent();
        }

        // Vermutlich nutzlos
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
