namespace hc_browser_Settings2.IO.PipeClient
{
    public enum PacketType
    {
        Registration,
        Ack,
        Res,
        Send,
        Heartbeat
    }

    public enum Category
    {
        Command,
        CommandDataInfo,
        Info,
        Error
    }

    public enum DataType
    {
        Json
    }

    public enum Security
    {
        None
    }

    public enum PipeState
    {
        Connected,
        Closed
    }

    public static class Constants
    {
        public const string IdServer = "server";
    }

    /// <summary>
    /// Command names carried in a packet's DataInfo.
    /// </summary>
    public static class IpcCmd
    {
        public const string Ok = "Ok";
        public const string OnNavigationState = "OnNavigationState";
        public const string OnSettingsChange = "OnSettingsChange";
        public const string UpdateSettingsPropose = "UpdateSettingsPropose";
        public const string NavigationCmd = "NavigationCmd";
        public const string CountryCmd = "CountryCmd";
        public const string UpdateSettings = "UpdateSettings";
        public const string SwitchSettings = "SwitchSettings";
    }

    public class ClientConnectionInfoData
    {
        public string ConnectionName { get; set; }
    }
}
