/*
 * Links the settings UI to the browser over a named pipe. The constructor opens a PipeCtrl named
 * "hc_browser_settings" and starts connecting. Incoming packets arrive in DataReceived, while the
 * Send and Switch methods write command packets addressed to BrowserName. Received navigation
 * state and settings are passed to the two callback fields on the UI thread through UiSync, so
 * both fields must be set before the first packet arrives. Logger error messages are forwarded to
 * the pipe log.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using brarenex.browser.Settings;
using brarenex.browser.Settings.Interface;
using hc_browser_Settings2.IO.PipeClient;
using static hc_browser_Settings2.IO.PipeClient.Packet;
using DataType = hc_browser_Settings2.IO.PipeClient.DataType;

namespace hc_browser_Settings2
{
    public class BrowserSettingsPipeCtrl
    {
        private PipeCtrl _pipe;
        /// <summary>
        /// Target name written into each outgoing Packet; it should be set before the first send.
        /// </summary>
        private string _browserName;

        public string BrowserName
        {
            get => _browserName;
            set => _browserName = value;
        }


        public Action<BrowserData> SettingsChangeAction;
        public Action<INavigationState> NavigationStateAction;
        public BrowserSettingsPipeCtrl()
        {
            // The connection begins in the constructor; its creators assign SettingsChangeAction and
            // NavigationStateAction right after, before the UI thread can run a callback.
            _pipe = new PipeCtrl("hc_browser_settings", DataReceived);
            _pipe.BeginConnectServer();

            // Every Logger.WriteError call in the process is also written to the pipe log under
            // this class's name.
            Logger.ErrorLog += (sender, a) => { _pipe.LogInfo(a, "BrowserSettingsPipeCtrl"); };
        }

        /// <summary>
        /// Dispatches on the start of DataInfo, compared without regard to case. Each handled
        /// command is answered with an Ok packet that echoes that command, the first matching test
        /// wins, and any other command throws.
        /// </summary>
        private async Task<IPacketData> DataReceived(Packet packet)
        {
            if (packet.DataInfo.IndexOf(IpcCmd.OnNavigationState, 0, StringComparison.OrdinalIgnoreCase) == 0)
            {
                var state = packet.ConvertData<NavigationState>();
                UiSync(() => { NavigationStateAction(state); });
                return CreateDataPacket(IpcCmd.Ok,
                    DataType.Json, IpcCmd.OnNavigationState);
            }

            if (packet.DataInfo.IndexOf(IpcCmd.OnSettingsChange, 0, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The packet carries only a profile name; the full BrowserData is read from the
                // settings file with that name.
                var settingsName = packet.ConvertData<NameData<string>>();
                var settings = SettingsCtrl.ReadBrowserSettingsFromFile(settingsName.Name);
                UiSync(() => { SettingsChangeAction(settings); });
                return CreateDataPacket(IpcCmd.Ok,
                    DataType.Json, IpcCmd.OnSettingsChange);
            }

            // Handled exactly like OnSettingsChange: the named profile is reloaded and passed to
            // SettingsChangeAction.
            if (packet.DataInfo.IndexOf(IpcCmd.UpdateSettingsPropose, 0, StringComparison.OrdinalIgnoreCase) == 0)
            {
                var settingsName = packet.ConvertData<NameData<string>>();
                var settings = SettingsCtrl.ReadBrowserSettingsFromFile(settingsName.Name);
                UiSync(() => { SettingsChangeAction(settings); });
                return CreateDataPacket(IpcCmd.Ok,
                    DataType.Json, IpcCmd.UpdateSettingsPropose);
            }



            throw new Exception("not supported");
        }


        public void SendNavigationCtrl(NavigationCmd cmd, string value)
        {
            // Wraps the command and its argument as a name/value pair in a JSON packet, sent with
            // Security.None as a Command to the browser.
            var nc = CreateDataPacket<object>(new NameValueData<NavigationCmd, string>(cmd, value), DataType.Json, IpcCmd.NavigationCmd, Security.None);

            _pipe.IO.WriteBytes(new Packet(_browserName, PacketType.Send, Category.Command, nc));
        }

        public void SendCtrl(string cmd)
        {
            // Generic command by name, such as "ClearBrowserCache" from LiveWindow, sent under
            // IpcCmd.CountryCmd.
            var nc = CreateDataPacket<object>(new NameData<string>(cmd),
                DataType.Json, IpcCmd.CountryCmd, Security.None);

            _pipe.IO.WriteBytes(new Packet(_browserName, PacketType.Send, Category.Command, nc));
        }

        public void SendSettings(BrowserData settings)
        {
            // Sends the whole BrowserData, not only the field that changed.
            var nc = CreateDataPacket(settings, DataType.Json, IpcCmd.UpdateSettings, Security.None);
            _pipe.IO.WriteBytes(new Packet(_browserName, PacketType.Send, Category.Command, nc));
        }

        public void SwitchSettings(string settingsName)
        {
            // Only the profile name travels; the receiver is left to load the profile itself.
            var nSetting = CreateDataPacket(new NameData<string>(settingsName),
                DataType.Json, IpcCmd.SwitchSettings, Security.None);

            _pipe.IO.WriteBytes(new Packet(_browserName, PacketType.Send, Category.Command, nSetting));
        }

        public static void UiSync(Action action)
        {
            // Invoke is synchronous, so the pipe callback waits until the UI action has finished
            // before its Ok reply is returned.
            Application.Current.Dispatcher.Invoke(action);
        }
    }
}
