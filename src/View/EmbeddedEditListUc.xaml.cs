/*
 * Code-behind for the profile list: clicking a button inside a list row selects that row.
 */
using System.Windows.Controls;
using System.Windows;

namespace hc_browser_Settings2.View
{
	/// <summary>
	///     Interaction logic for EmbeddedEditListUc.xaml
	/// </summary>
	public partial class EmbeddedEditListUc
	{
		public EmbeddedEditListUc()
		{
			InitializeComponent();
		}

		#region ButtonEvents
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			var button = (Button)sender;
			// The button's DataContext is the row's item, so ContainerFromItem returns the
			// ListBoxItem that holds it.
			var listBoxItem = (ListBoxItem)LsBoxSoftware.ItemContainerGenerator.ContainerFromItem(button.DataContext);
			listBoxItem.IsSelected = true;
		}
		#endregion
	}
}
