/*
 * Code-behind for a user control whose content and behavior are defined in its XAML and loaded by
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace hc_browser_Settings2.View
{
    /// <summary>
    /// Interaction logic for EmbeddedSplitViewUc.xaml
    /// </summary>
    public partial class EmbeddedSplitViewUc : UserControl
    {
        public EmbeddedSplitViewUc()

        {
            InitializeComponent();
        }
    }
}
