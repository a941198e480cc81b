// Replacement for the maker's settings library: the browser's navigation state and commands.
using brarenex.browser.Settings.Interface;

namespace brarenex.browser.Settings
{
    public class NavigationState : INavigationState
    {
        public string Url { get; set; }
        public bool CanCancel { get; set; }
        public string SslImageStr { get; set; }
        public bool IsFavorite { get; set; }
        public bool CanGoBack { get; set; }
        public bool CanGoForward { get; set; }
    }

    public enum NavigationCmd
    {
        Back,
        Forward,
        Reload,
        Cancel,
        Navigate,
        AddFavorite
    }
}
