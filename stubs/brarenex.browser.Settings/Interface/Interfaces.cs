// Replacement for the maker's settings library: the interfaces the editor uses.
namespace brarenex.browser.Settings.Interface
{
    public interface IBrowserInfo
    {
        string Name { get; set; }
        string Id { get; set; }
    }

    public interface IBrowserWindow
    {
        double WindowWidth { get; set; }
        double WindowHeight { get; set; }
        double WindowPosX { get; set; }
        double WindowPosY { get; set; }
        double BrowserWidth { get; set; }
        double BrowserHeight { get; set; }
        double BrowserPosX { get; set; }
        double BrowserPosY { get; set; }
        string ImagesPath { get; set; }
    }

    public interface IBrowserSettings
    {
        string Url { get; set; }
        bool FixedUrl { get; set; }
        bool UseJavascript { get; set; }
        string JavascriptText { get; set; }
    }

    public interface INavigationState
    {
        string Url { get; set; }
        bool CanCancel { get; set; }
        string SslImageStr { get; set; }
        bool IsFavorite { get; set; }
        bool CanGoBack { get; set; }
        bool CanGoForward { get; set; }
    }
}
