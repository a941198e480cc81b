using System.Windows;

namespace hc_browser_Settings2
{
    public partial class App : Application
    {
        /// <summary>
        /// Without a showDialog argument the profile editor opens; with one, the live dialog for
        /// that profile.
        /// </summary>
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var browserData = LaunchById.RealRun();
            if (browserData == null)
                new MainWindow().Show();
            else
                new LiveWindow(browserData).Show();
        }
    }
}
