/*
 * Hosts the live settings dialog, with a navigation toolbar bound to NaviBar and a profile editor
 * bound to Setting. When opened from the editor, it reuses the editor's view models. When started
 * by the browser with a profile, it builds a BrowserSettingsPipeCtrl and wires both directions
 * through it. Toolbar commands and profile edits go out to the browser, while incoming navigation
 * state updates the toolbar and incoming profile changes replace the editor's view model. A
 * WindowActive marker shows only while the window is active and not maximized.
 */
using System;
using System.Windows;
using System.Windows.Input;
using brarenex.browser.Settings;
using hc_browser_Settings2.Helper.WindowCtr;
using hc_browser_Settings2.ViewModel;


namespace hc_browser_Settings2
{
    /// <summary>
    ///     Interaction logic for LiveWindow.xaml
    /// </summary>
    public partial class LiveWindow : Window
    {
        public LiveWindow()
        {
            InitializeComponent();
            // Maximizing is switched off, and a double-click centres the window instead.
            var wr = new WindowResizeAndMaximized(this);
            wr.EnableMaximized = false;
            wr.EnableDoubleClickToCenter = true;

            // All three events lead to the same visibility check, since both activation and window
            // state decide whether the marker shows.
            Activated += windowActivete;
            Deactivated += windowActivete;
            StateChanged += windowActivete;
        }

        /// <summary>
        /// The live view opened from the editor shares its toolbar and its selected profile.
        /// </summary>
        public LiveWindow(NavigationToolBarViewM navigationToolBarViewM, EmbeddedSettingViewM embeddedViewM) : this()
        {
            NaviBar.DataContext = navigationToolBarViewM;
            Setting.DataContext = embeddedViewM;
        }

        /// <summary>
        /// The live dialog started by the browser with showDialog talks to it on its own pipe.
        /// </summary>
        public LiveWindow(BrowserData browserData) : this()
        {
            // Packets are addressed to "hc_browser", while the pipe itself is named
            // "hc_browser_settings" inside BrowserSettingsPipeCtrl.
            var browserSettingsPipeCtrl = new BrowserSettingsPipeCtrl { BrowserName = "hc_browser" };
            var navigationToolBarViewM = new NavigationToolBarViewM
            {
                NavigationCmdAction = browserSettingsPipeCtrl.SendNavigationCtrl
            };
            browserSettingsPipeCtrl.NavigationStateAction = navigationToolBarViewM.SetProperty;
            // A profile change from the browser does not update the current view model; it builds
            // a new one for the received data and sets it as Setting's DataContext.
            browserSettingsPipeCtrl.SettingsChangeAction = data =>
                Setting.DataContext = CreateEmbeddedSettingViewM(data, browserSettingsPipeCtrl, navigationToolBarViewM);

            NaviBar.DataContext = navigationToolBarViewM;
            Setting.DataContext = CreateEmbeddedSettingViewM(browserData, browserSettingsPipeCtrl, navigationToolBarViewM);
        }

        /// <summary>
        /// Every change of the profile is sent to the browser at once.
        /// </summary>
        private static EmbeddedSettingViewM CreateEmbeddedSettingViewM(BrowserData browserData,
            BrowserSettingsPipeCtrl browserSettingsPipeCtrl, NavigationToolBarViewM navigationToolBarViewM)
        {
            var embeddedViewM = new EmbeddedSettingViewM(browserData) { IsLiveView = true };
            // The callbacks ignore their arguments and send the browserData object this view model
            // was built from.
            embeddedViewM.BrowserInfoChangeAction = (_, _) => browserSettingsPipeCtrl.SendSettings(browserData);
            embeddedViewM.WindowPropertyChangedAction = (_, _) => browserSettingsPipeCtrl.SendSettings(browserData);
            embeddedViewM.SettingsPropertyChangedAction = (_, _) => browserSettingsPipeCtrl.SendSettings(browserData);

            var browserViewM = embeddedViewM.EmbeddedSettingBrowserViewM;
            // The browser view reads the current URL from the toolbar and navigates by sending a
            // Navigate command through the pipe.
            browserViewM.SetUrlFunc = () => navigationToolBarViewM.Url;
            browserViewM.SetUrlToNavigationAction = url => browserSettingsPipeCtrl.SendNavigationCtrl(NavigationCmd.Navigate, url);
            browserViewM.CacheClearAction = () =>
            {
                // The cache state is checked again right after the clear command is written, so
                // ExistCache shows whatever the disk holds at that moment.
                browserSettingsPipeCtrl.SendCtrl("ClearBrowserCache");
                browserViewM.ExistCache = SettingsCtrl.ExistBrowserCache(embeddedViewM.BrowserInfo);
            };
            // Initial cache state for the profile's BrowserInfo, set before the view model is
            // returned.
            browserViewM.ExistCache = SettingsCtrl.ExistBrowserCache(embeddedViewM.BrowserInfo);
            return embeddedViewM;
        }

        private void btnClose(object a, MouseButtonEventArgs e)
        {
            Close();
        }

        private void focusDummy(object a, MouseButtonEventArgs e)
        {
            // On a mouse button press, keyboard focus moves to FocusDummy, taking it from
            // whichever control had it.
            Keyboard.Focus(FocusDummy);
        }


        private void windowActivete(object sender, EventArgs a)
        {
            windowActiveVisSet();
        }

        private void windowActiveVisSet()
        {
            // The marker is visible only when the window is active and not maximized. Active and
            // maximized gives Hidden, and inactive gives Hidden in any state.
            if (IsActive)
            {
                WindowActive.Visibility = Visibility.Visible;
                if (WindowState == WindowState.Maximized)
                    WindowActive.Visibility = Visibility.Hidden;
            }
            else
            {
                WindowActive.Visibility = Visibility.Hidden;
            }
        }
    }
}
