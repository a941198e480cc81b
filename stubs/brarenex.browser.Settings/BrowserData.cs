// Replacement for the maker's settings library: one browser profile and its parts.
using System.Collections.Generic;
using System.Text.Json;
using brarenex.browser.Settings.Interface;

namespace brarenex.browser.Settings
{
    public class BrowserInfo : Notifier, IBrowserInfo
    {
        private string _name = "";
        private string _id = "";
        public string Name { get => _name; set => Set(ref _name, value); }
        public string Id { get => _id; set => Set(ref _id, value); }
    }

    public class BrowserWindow : Notifier, IBrowserWindow
    {
        private double _windowWidth = double.NaN, _windowHeight = double.NaN, _windowPosX = double.NaN, _windowPosY = double.NaN;
        private double _browserWidth = double.NaN, _browserHeight = double.NaN, _browserPosX = double.NaN, _browserPosY = double.NaN;
        private string _imagesPath = "";
        public double WindowWidth { get => _windowWidth; set => Set(ref _windowWidth, value); }
        public double WindowHeight { get => _windowHeight; set => Set(ref _windowHeight, value); }
        public double WindowPosX { get => _windowPosX; set => Set(ref _windowPosX, value); }
        public double WindowPosY { get => _windowPosY; set => Set(ref _windowPosY, value); }
        public double BrowserWidth { get => _browserWidth; set => Set(ref _browserWidth, value); }
        public double BrowserHeight { get => _browserHeight; set => Set(ref _browserHeight, value); }
        public double BrowserPosX { get => _browserPosX; set => Set(ref _browserPosX, value); }
        public double BrowserPosY { get => _browserPosY; set => Set(ref _browserPosY, value); }
        public string ImagesPath { get => _imagesPath; set => Set(ref _imagesPath, value); }
    }

    public class BrowserSettings : Notifier, IBrowserSettings
    {
        private string _url = "";
        private bool _fixedUrl;
        private bool _useJavascript;
        private string _javascriptText = "";
        public string Url { get => _url; set => Set(ref _url, value); }
        public bool FixedUrl { get => _fixedUrl; set => Set(ref _fixedUrl, value); }
        public bool UseJavascript { get => _useJavascript; set => Set(ref _useJavascript, value); }
        public string JavascriptText { get => _javascriptText; set => Set(ref _javascriptText, value); }
    }

    public class BrowserData
    {
        public BrowserInfo BrowserInfo { get; set; }
        public BrowserWindow BrowserWindow { get; set; }
        public BrowserSettings BrowserSettings { get; set; }

        public BrowserData()
        {
            BrowserInfo = new BrowserInfo();
            BrowserWindow = new BrowserWindow();
            BrowserSettings = new BrowserSettings();
        }

        /// <summary>
        /// Compares every value of a profile, through its JSON form.
        /// </summary>
        public static IEqualityComparer<BrowserData> BrowserDataComparer { get; } = new ValueComparer();

        private class ValueComparer : IEqualityComparer<BrowserData>
        {
            public bool Equals(BrowserData x, BrowserData y) => ToJson(x) == ToJson(y);

            public int GetHashCode(BrowserData obj) => ToJson(obj).GetHashCode();

            private static string ToJson(BrowserData data) => JsonSerializer.Serialize(data, SettingsCtrl.JsonOptions);
        }
    }
}
