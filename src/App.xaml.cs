using System.Windows;

namespace hc_browser_Settings2
{
    public partial class App : Application
    {
    }
}
