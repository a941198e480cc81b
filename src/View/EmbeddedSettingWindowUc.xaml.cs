using System.Windows.Controls;
using hc_browser_Settings2.ViewModel;

namespace hc_browser_Settings2.View
{
	/// <summary>
	/// Interaction logic for EmbeddedSettingWindowUc.xaml
	/// </summary>
	public partial class EmbeddedSettingWindowUc
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public EmbeddedSettingWindowUc()
		{
			InitializeComponent();
		}
	}
}
