// Replacement for the maker's settings library: reads and writes the profile list as a JSON file
// in the settings folder. HC_BROWSER_SETTINGS_DIR points that folder at this machine; by default it
// is "hc_browser" in the user's local application data.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace brarenex.browser.Settings
{
    public static class SettingsCtrl
    {
        public static readonly JsonSerializerOptions JsonOptions = new()
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            WriteIndented = true
        };

        public static string SettingsFolder =>
            Environment.GetEnvironmentVariable("HC_BROWSER_SETTINGS_DIR") is { Length: > 0 } folder
                ? folder
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "hc_browser");

        private static string SettingsFile => Path.Combine(SettingsFolder, "BrowserSettings.json");

        private static string UserDataFolder => Path.Combine(SettingsFolder, "UserData");

        /// <summary>
        /// The profile's cache folder, which the browser fills while it navigates.
        /// </summary>
        public static string CacheFolder(BrowserInfo info) => Path.Combine(UserDataFolder, info.Id, "Cache");

        /// <summary>
        /// Returns null when there is no readable settings file.
        /// </summary>
        public static List<BrowserData> ReadSessionFromFile()
        {
            try
            {
                return JsonSerializer.Deserialize<List<BrowserData>>(File.ReadAllText(SettingsFile), JsonOptions);
            }
            catch (Exception e) when (e is IOException or JsonException or UnauthorizedAccessException)
            {
                return null;
            }
        }

        public static void CreateDefaultBrowserData()
        {
            WriteBrowserSettingsToFile(new List<BrowserData> { CreateDefaultEmbeddedBrowserData() });
        }

        public static List<BrowserData> ReadListBrowserSettingsFromFile()
        {
            return ReadSessionFromFile() ?? new List<BrowserData>();
        }

        public static List<BrowserData> CopyBrowserDataList(List<BrowserData> list)
        {
            return JsonSerializer.Deserialize<List<BrowserData>>(JsonSerializer.Serialize(list, JsonOptions), JsonOptions);
        }

        public static void WriteBrowserSettingsToFile(List<BrowserData> list)
        {
            Directory.CreateDirectory(SettingsFolder);
            File.WriteAllText(SettingsFile, JsonSerializer.Serialize(list, JsonOptions));
        }

        public static BrowserData ReadBrowserSettingsFromFile(string name)
        {
            return ReadListBrowserSettingsFromFile().FirstOrDefault(s => s.BrowserInfo.Name == name);
        }

        public static BrowserData ReadBrowserSettingsFromFileViaId(string id)
        {
            return ReadListBrowserSettingsFromFile().FirstOrDefault(s => s.BrowserInfo.Id == id);
        }

        public static BrowserData CreateDefaultEmbeddedBrowserData()
        {
            var data = CreateNewBrowserData();
            data.BrowserInfo.Name = "Default";
            return data;
        }

        public static BrowserData CreateNewBrowserData()
        {
            var data = new BrowserData();
            data.BrowserInfo.Id = Guid.NewGuid().ToString("N");
            data.BrowserInfo.Name = "New Browser";
            return data;
        }

        public static bool ExistBrowserCache(BrowserInfo info)
        {
            return Directory.Exists(CacheFolder(info));
        }

        public static void CloseBrowser()
        {
            foreach (var process in Process.GetProcessesByName("hc_browser"))
                process.Kill();
        }

        /// <summary>
        /// Removes the user-data folders of profiles that are no longer in the saved list.
        /// </summary>
        public static void DeleteAllUnUsedUserData()
        {
            if (!Directory.Exists(UserDataFolder)) return;
            var ids = ReadListBrowserSettingsFromFile().Select(s => s.BrowserInfo.Id).ToHashSet();
            foreach (var folder in Directory.GetDirectories(UserDataFolder))
                if (!ids.Contains(Path.GetFileName(folder)))
                    Directory.Delete(folder, true);
        }
    }
}
