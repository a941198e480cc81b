/*
 * Exposes one browser's settings, window layout and info to the UI and reports changes in them to
 * the host. The constructor builds a child view model for the settings and one for the window,
 * keeps the info object, and subscribes to the PropertyChanged event of all three. Each event is
 * passed on through the matching callback with the property name and the sender. The host can
 * assign these callbacks at any time, because each handler reads the callback property only when
 * the event fires. BrowserView chooses which settings pane is shown.
 */
using brarenex.browser.Settings;
using brarenex.browser.Settings.Interface;
using System;

namespace hc_browser_Settings2.ViewModel
{
    public class EmbeddedSettingViewM : ViewModelBase
    {
        private bool _IsNotNull;
        private bool _IsLiveView;
        private bool _TitleRenameVisible;
        private Action<bool> _LiveViewClickAction;
        private EmbeddedSettingBrowserViewM _EmbeddedSettingBrowserViewM;
        private EmbeddedSettingWindowViewM _EmbeddedSettingWindowViewM;
        private BrowserInfo _BrowserInfo;
        private bool _BrowserView;
        private Action<string, IBrowserInfo> _BrowserInfoChangeAction;
        private Action<string, IBrowserWindow> _WindowPropertyChangedAction;
        private Action<string, IBrowserSettings> _SettingsPropertyChangedAction;

        public bool IsNotNull { get => _IsNotNull; set => SetProperty(ref _IsNotNull, value); }
        /// <summary>
        /// The value is pushed to the browser child before SetProperty runs, so the child is
        /// updated even when this property does not change. A null child at that point would throw.
        /// </summary>
        public bool IsLiveView { get => _IsLiveView; set { EmbeddedSettingBrowserViewM.IsLiveView = value; SetProperty(ref _IsLiveView, value); } }

        public bool TitleRenameVisible { get => _TitleRenameVisible; set => SetProperty(ref _TitleRenameVisible, value); }
        public Action<bool> LiveViewClickAction { get => _LiveViewClickAction; set => _LiveViewClickAction = value; }

        /// <summary>
        /// Each read creates a new RelayCommand. The command asks the host for live view by
        /// invoking the callback with true, and it is disabled while IsLiveView is already true.
        /// WPF checks this again on CommandManager.RequerySuggested.
        /// </summary>
        public System.Windows.Input.ICommand LiveViewCommand { get { return new RelayCommand(a => LiveViewClickAction?.Invoke(true), b => !IsLiveView); } }

        public EmbeddedSettingViewM(BrowserData browserData) {
            this._BrowserView = true;
            this.EmbeddedSettingBrowserViewM = new EmbeddedSettingBrowserViewM(browserData.BrowserSettings);
            // The `as` cast gives null to the callback if the sender does not implement
            // IBrowserSettings. The same applies to the two handlers below.
            this.EmbeddedSettingBrowserViewM.BrowserSettings.PropertyChanged += (sender, a) => { SettingsPropertyChangedAction?.Invoke(a.PropertyName, sender as IBrowserSettings); };
            this.EmbeddedSettingWindowViewM = new EmbeddedSettingWindowViewM(browserData.BrowserWindow);
            this.EmbeddedSettingWindowViewM.BrowserWindow.PropertyChanged += (sender, a) => { WindowPropertyChangedAction?.Invoke(a.PropertyName, sender as IBrowserWindow); };
            
            // BrowserInfo is taken from browserData as it is, with no wrapper, so its own
            // PropertyChanged event is the one observed.
            this.BrowserInfo = browserData.BrowserInfo;
            this.BrowserInfo.PropertyChanged += (sender, a) => { BrowserInfoChangeAction?.Invoke(a.PropertyName, sender as IBrowserInfo); };


        }
        public EmbeddedSettingBrowserViewM EmbeddedSettingBrowserViewM { get => _EmbeddedSettingBrowserViewM; set => SetProperty(ref _EmbeddedSettingBrowserViewM, value); }
        public EmbeddedSettingWindowViewM EmbeddedSettingWindowViewM { get => _EmbeddedSettingWindowViewM; set => SetProperty(ref _EmbeddedSettingWindowViewM, value); }
        public BrowserInfo BrowserInfo { get => _BrowserInfo; set => SetProperty(ref _BrowserInfo, value); }
        public bool BrowserView { get => _BrowserView; set => SetProperty(ref _BrowserView, value); }
        public Action<string, IBrowserInfo> BrowserInfoChangeAction { get => _BrowserInfoChangeAction; set => _BrowserInfoChangeAction = value; }
        public Action<string, IBrowserWindow> WindowPropertyChangedAction { get => _WindowPropertyChangedAction; set => _WindowPropertyChangedAction = value; }
        public Action<string, IBrowserSettings> SettingsPropertyChangedAction { get => _SettingsPropertyChangedAction; set => _SettingsPropertyChangedAction = value; }

        /// <summary>
        /// NavigateWindowCommand clears BrowserView and NavigateBrowserCommand sets it again. Both
        /// commands are always enabled, and the constructor starts on the browser pane.
        /// </summary>
        public System.Windows.Input.ICommand NavigateWindowCommand { get { return new RelayCommand(a => this.BrowserView=false , a => true); } }
        public System.Windows.Input.ICommand NavigateBrowserCommand { get { return new RelayCommand(a => this.BrowserView = true, a => true); } }
    }
}
