/*
 * Compact toolbar variant with the same focus handling: the text box's surrounding border takes a
 * themed brush while focused and turns light gray when focus leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace hc_browser_Settings2.View
{
    /// <summary>
    ///     Interaction logic for NavigationToolBarSmall.xaml
    /// </summary>
    public partial class NavigationToolBarSmall : UserControl
    {
        public NavigationToolBarSmall()
        {
            InitializeComponent();
        }

        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // FindResource searches the element tree and then the application resources, and
            // throws if the key is not found.
            TextBoxBorder.BorderBrush = (Brush)this.FindResource("MaterialDesignTextBoxBorder");
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBoxBorder.BorderBrush = Brushes.LightGray;
        }
    }
}
