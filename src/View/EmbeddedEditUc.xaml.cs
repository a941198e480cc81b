using System.Windows.Controls;
using hc_browser_Settings2.ViewModel;

namespace hc_browser_Settings2.View
{
	/// <summary>
	/// Interaction logic for EmbeddedEditUc.xaml
	/// </summary>
	public partial class EmbeddedEditUc 
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public EmbeddedEditUc()
		{
			InitializeComponent();
		}
		
	}
}
