using System;
using System.IO;
using brarenex.browser.Settings;
using hc_browser_Settings2.IO.PipeClient;
using Xunit;

namespace hc_browser_Settings2.Tests
{
    public sealed class BrowserConnection : IDisposable
    {
        internal BrowserEnd Browser { get; } = new("hc_browser_settings");
        public BrowserSettingsPipeCtrl Ctrl { get; } = new() { BrowserName = "hc_browser" };

        public BrowserConnection()
        {
            Browser.Accept();
        }

        public void Dispose()
        {
            Browser.Dispose();
        }
    }

    public class BrowserSettingsPipeCtrlTests : IClassFixture<BrowserConnection>
    {
        private readonly BrowserConnection _connection;

        public BrowserSettingsPipeCtrlTests(BrowserConnection connection)
        {
            _connection = connection;
        }

        private Packet Sent(string cmd)
        {
            var packet = _connection.Browser.Read();
            Assert.Equal((PacketType.Send, Category.Command, "hc_browser", cmd),
                (packet.PacketType, packet.Category, packet.IdSender, packet.DataInfo));
            return packet;
        }

        [Fact]
        public void ChangedSettingsReachTheBrowserWithUnsetValues()
        {
            var data = new BrowserData();
            data.BrowserInfo.Name = "Work";
            data.BrowserWindow.WindowWidth = 800;

            _connection.Ctrl.SendSettings(data);

            var sent = Sent(IpcCmd.UpdateSettings).ConvertData<BrowserData>();
            Assert.Equal(("Work", 800.0), (sent.BrowserInfo.Name, sent.BrowserWindow.WindowWidth));
            Assert.True(double.IsNaN(sent.BrowserWindow.BrowserPosX));
        }

        [Fact]
        public void NavigationCommandReachesTheBrowser()
        {
            _connection.Ctrl.SendNavigationCtrl(NavigationCmd.Navigate, "https://example.org/");

            var sent = Sent(IpcCmd.NavigationCmd).ConvertData<Packet.NameValueData<NavigationCmd, string>>();
            Assert.Equal((NavigationCmd.Navigate, "https://example.org/"), (sent.Name, sent.Value));
        }

        [Fact]
        public void CacheClearReachesTheBrowser()
        {
            _connection.Ctrl.SendCtrl("ClearBrowserCache");

            Assert.Equal("ClearBrowserCache", Sent(IpcCmd.CountryCmd).ConvertData<Packet.NameData<string>>().Name);
        }

        [Fact]
        public void SwitchSettingsReachesTheBrowser()
        {
            _connection.Ctrl.SwitchSettings("Work");

            Assert.Equal("Work", Sent(IpcCmd.SwitchSettings).ConvertData<Packet.NameData<string>>().Name);
        }

        [Fact]
        public void UnknownCommandFromTheBrowserIsAnsweredWithAnError()
        {
            var request = new Packet("hc_browser", PacketType.Send, Category.Command,
                Packet.CreateDataPacket("x", DataType.Json, "NoSuchCommand"));

            _connection.Browser.Write(request);

            var answer = _connection.Browser.Read();
            Assert.Equal((PacketType.Res, Category.Error, request.PacketId, "not supported"),
                (answer.PacketType, answer.Category, answer.PacketId, answer.Data));
        }

        [Fact]
        public void ErrorMessagesReachTheLogFile()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            Logger.LogFileDirectory = folder;

            Logger.WriteError("Launch by Id Issue - boom");

            var log = File.ReadAllText(Assert.Single(Directory.GetFiles(folder, "*.txt")));
            Assert.Contains("BrowserSettingsPipeCtrl: Launch by Id Issue - boom", log);
        }
    }
}
