/*
 * Holds the navigation state of the toolbar, meaning the URL, the SSL icon and whether back,
 * forward and cancel are allowed. It turns button presses into NavigationCmd requests sent through
 * one callback. The host pushes state in with SetProperty(INavigationState), and each assignment
 * raises change notifications. The SSL icon is loaded from a relative image path whenever its key
 * string changes. Back and Forward are enabled only when the matching flag is true.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using brarenex.browser.Settings;
using brarenex.browser.Settings.Interface;

namespace hc_browser_Settings2.ViewModel
{
    public class NavigationToolBarViewM : ViewModelBase, brarenex.browser.Settings.Interface.INavigationState
    {
        private string _Url;
        private bool _CanCancel;
        private string _SslImageStr;
        private BitmapImage _SslImage;
        private bool _IsFavorite;
        private bool _CanGoBack;
        private bool _CanGoForward;
        private Action<NavigationCmd, string> _NavigationCmdAction;

        #region INavigationStateInterfaceImplement
        public string Url { get => _Url; set => SetProperty(ref _Url, value); }
        public bool CanCancel { get => _CanCancel; set => SetProperty(ref _CanCancel, value); }
        /// <summary>
        /// When the string differs from the current one, ChangeSsl loads the new image before the
        /// string is stored. Only SslImage raises a notification here, not SslImageStr.
        /// </summary>
        public string SslImageStr { get => _SslImageStr; set { if (value == _SslImageStr) return; ChangeSsl(value); _SslImageStr = value; } }
        public BitmapImage SslImage { get => _SslImage; set => SetProperty(ref _SslImage, value); }
        public bool IsFavorite { get => _IsFavorite; set => SetProperty(ref _IsFavorite, value); }
        public bool CanGoBack { get => _CanGoBack; set => SetProperty(ref _CanGoBack, value); }
        public bool CanGoForward { get => _CanGoForward; set => SetProperty(ref _CanGoForward, value); }
        /// <summary>
        /// Copies every field through the property setters, so only the values that change raise
        /// notifications. It then raises notifications under two more names so that bindings on
        /// them read their values again.
        /// </summary>
        public void SetProperty(INavigationState navigationState)
        {
            this.Url = navigationState.Url;
            this.CanCancel = navigationState.CanCancel;
            this.SslImageStr = navigationState.SslImageStr;
            this.IsFavorite = navigationState.IsFavorite;
            this.CanGoBack = navigationState.CanGoBack;
            this.CanGoForward = navigationState.CanGoForward;
            this.OnChanged("IsSelected");
            this.OnChanged("isMouseOver");
        }
        #endregion
        public Action<NavigationCmd, string> NavigationCmdAction { get => _NavigationCmdAction; set => _NavigationCmdAction = value; }

        public ICommand BackCommand { get { return new RelayCommand(a => NavigationCmdAction?.Invoke(NavigationCmd.Back, ""), a => CanGoBack); } }
        public ICommand ForwardCommand { get { return new RelayCommand(a => NavigationCmdAction?.Invoke(NavigationCmd.Forward, ""), a => CanGoForward); } }
        public ICommand ReloadCommand { get { return new RelayCommand(a => NavigationCmdAction?.Invoke(NavigationCmd.Reload, "")); } }
        /// <summary>
        /// Cancel sets CanCancel to false right after making the request, without waiting for the
        /// host to report a new state.
        /// </summary>
        public ICommand CancelCommand { get { return new RelayCommand(a => {NavigationCmdAction?.Invoke(NavigationCmd.Cancel, ""); this.CanCancel = false; }); } }

        public ICommand UrlTexBoxEnterCommand { get { return new RelayCommand(UrlTexBoxEnter); } }

        public ICommand AddFavoriteCommand { get { return new RelayCommand(AddFavorite); } }

        public void ChangeSsl(string sslStr) {
            // For example, the key "lock" resolves to Image\lock.png relative to the application.
            // An unchanged key never reloads the image.
            SslImage = new BitmapImage(new Uri(@"Image\" + sslStr + ".png", UriKind.Relative));
        }

        public NavigationToolBarViewM() { }

        /// <summary>
        /// The command parameter is ignored. The request carries the Url property, which holds
        /// whatever the text box has bound into it.
        /// </summary>
        private void UrlTexBoxEnter(object url) { NavigationCmdAction?.Invoke(NavigationCmd.Navigate, Url); }

        /// <summary>
        /// Like UrlTexBoxEnter, this sends the current Url property and not the command parameter.
        /// </summary>
        private void AddFavorite(object url) { NavigationCmdAction?.Invoke(NavigationCmd.AddFavorite, Url); }

    }
    
}
