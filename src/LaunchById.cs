using brarenex.browser.Settings;
using hc_browser_Settings2;
using System;
using System.Linq;

namespace hc_browser_Settings2
{
    class LaunchById
    {
        public static string ShowDialogCommand = "showDialog";
        public static string ShowConsoleMessasy = "ShowConsoleMessasy";
        public static string ShowFrmSupport = "ShowFrmSupport";

        /// <summary>
        /// Returns null when there are no arguments or no argument starts with the dialog key.
        /// Otherwise the first matching argument decides the result.
        /// </summary>
        public static BrowserData RealRun() 
        {
            var args = Environment.GetCommandLineArgs().ToList();
            if (args.Count <= 1)  { return null; }

            args.RemoveAt(0);  // first element not related to arguments
            var idFound = false;
            var dto = SettingsCtrl.CreateDefaultEmbeddedBrowserData();

            // An argument that throws is logged and skipped, so a later argument can still match.
            foreach (var arg in args)
            {
                try
                {
                    if (IsIdLaunch(ShowDialogCommand, out idFound, arg))
                    {
                        return SettingsCtrl.ReadBrowserSettingsFromFileViaId(ReadCommandArgsStartingAfterIdFlag(ShowDialogCommand, arg));
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteError("Launch by Id Issue - "+ex);
                }
            }
            if (idFound == false)
            {
                return null;
            }
            // Reached only when the last argument matched the dialog key but reading its profile threw.
            return dto; /* for unblocking in case there is already an instance of the browser.
                    makes the outward facing api more compact */
        }

        /// <summary>
        /// Sets isIdLaunch to the result, so it is true only when the argument matches.
        /// </summary>
        private static bool IsIdLaunch(string idKey, out bool isIdLaunch, string arg)
        {
            isIdLaunch = false;
            if (idKey.Length > arg.Length)
            {
                return false;
            }

            // Compares only the prefix, ignoring case. An argument "showdialog=42" matches the key
            // "showDialog".
            isIdLaunch = arg.Substring(0, idKey.Length).ToLower().IndexOf(idKey.ToLower(), StringComparison.Ordinal) == 0;
            return isIdLaunch;
        }

        private static string ReadCommandArgsStartingAfterIdFlag(string idKey, string arg)
        {
            // Skips one separator character after the key: "showDialog=42" yields "42". If the
            // argument is exactly the key, Substring throws, and the caller's catch logs it.
            return arg.Substring(idKey.Length+ 1);
        }
    }
}
