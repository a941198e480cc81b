/*
 * Wraps one BrowserSettings object for the browser panel of an embedded entry, with commands that
 * set or navigate to its URL, clear the cache and edit its JavaScript. The URL source, navigation
 * target and cache clearing are delegates assigned from outside. The JavaScript popup can open
 * only while UseJavascript is on, and closing it recomputes UseJavascript and JavascriptExist from
 * whether any script text remains.
 */
using brarenex.browser.Settings;
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace hc_browser_Settings2.ViewModel
{
    public class EmbeddedSettingBrowserViewM : ViewModelBase
    {
        private BrowserSettings browserSettings;

        public BrowserSettings BrowserSettings
        {
            get => browserSettings;
            set { SetProperty(ref browserSettings, value); }
        }

        private bool isLiveView;

        public bool IsLiveView
        {
            get => isLiveView;
            set
            {
                SetProperty(ref isLiveView, value);
            }
        }

        private bool existCache;

        public bool ExistCache
        {
            get => existCache;
            set
            {
                SetProperty(ref existCache, value);
            }
        }

        /// <summary>
        /// Supplies the URL that SetUrlCommand stores; if unset, the null-conditional call writes
        /// null into BrowserSettings.Url.
        /// </summary>
        public Func<string> SetUrlFunc { get; set; }

        public Action<string> SetUrlToNavigationAction { get; set; }

        public Action CacheClearAction { get; set; }

        public ICommand SetUrlCommand
        {
            get => new RelayCommand(a => BrowserSettings.Url = SetUrlFunc?.Invoke(), a => CanSetUrl());
        }

        private bool CanSetUrl()
        {
            Trace.WriteLine(nameof(CanSetUrl));
            return true;
        }

        public ICommand SetUrlToNavigationCommand
        {
            get => new RelayCommand(a => SetUrlToNavigationAction(BrowserSettings.Url), a => true);
        }

        /// <summary>
        /// Enabled only while ExistCache is true; this class never sets it itself.
        /// </summary>
        public ICommand CacheClearCommand
        {
            get => new RelayCommand(a => CacheClearAction?.Invoke(), a => ExistCache);
        }




        private bool javascriptExist;
        public bool JavascriptExist
        {
            get => javascriptExist;
            set { SetProperty(ref javascriptExist, value); }
        }

        private bool javascriptPopupVisible;
        public bool JavascriptPopupVisible
        {
            get => javascriptPopupVisible;
            set { SetProperty(ref javascriptPopupVisible, value); }
        }

        /// <summary>
        /// Enabled only while script text is non-empty, and sets it to an empty string rather than
        /// null.
        /// </summary>
        public ICommand JavascriptTextClear
        {
            get => new RelayCommand(a => BrowserSettings.JavascriptText = "", a => !String.IsNullOrEmpty(BrowserSettings.JavascriptText));
        }

        public ICommand CloseJavascriptPopupCommand
        {
            get => new RelayCommand(a => CloseJavascriptPopup(), a => true);
        }

        public ICommand OpenJavascriptPopupCommand
        {
            get => new RelayCommand(a => JavascriptPopupVisible = true, a => BrowserSettings.UseJavascript);
        }

        /// <summary>
        /// Closing with empty text turns UseJavascript off, which also disables
        /// OpenJavascriptPopupCommand until it is switched on again.
        /// </summary>
        private void CloseJavascriptPopup()
        {
            JavascriptPopupVisible = false;
            BrowserSettings.UseJavascript = !String.IsNullOrEmpty(BrowserSettings.JavascriptText);
            JavascriptExist = !String.IsNullOrEmpty(BrowserSettings.JavascriptText);
        }

        public EmbeddedSettingBrowserViewM(BrowserSettings? browserSettings)
        {
            BrowserSettings = browserSettings;
        }
    }
}
