using System.Windows.Controls;

namespace hc_browser_Settings2.View
{
	/// <summary>
	/// Interaction logic for EmbeddedSettingUc.xaml
	/// </summary>
	public partial class EmbeddedSettingUc
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public EmbeddedSettingUc()
		{
			InitializeComponent();
		}
	}
}
