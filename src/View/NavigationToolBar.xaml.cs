/*
 * Code-behind for a toolbar that colors the border around its text box while the box has keyboard
 * focus and turns it light gray again when focus leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace hc_browser_Settings2.View
{
    /// <summary>
    ///     Interaction logic for NavigationToolBar.xaml
    /// </summary>
    public partial class NavigationToolBar : UserControl
    {
        public NavigationToolBar()
        {
            InitializeComponent();
        }

        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The brush is looked up by key through the element's resources and then the
            // application resources; FindResource throws if the key is missing.
            TextBoxBorder.BorderBrush = (Brush)this.FindResource("MaterialDesignTextBoxBorder");
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBoxBorder.BorderBrush = Brushes.LightGray;
        }
    }
}
