/*
 * Drives PipeClientHandler against a test-side BrowserEnd, each test on its own pipe name, and
 * checks Logger's size-based rollover in a temporary folder. The handler is built with a callback
 * that turns an incoming command into the data of its answer, and Connect is called before the
 * browser end's Accept.
 */
using System.IO;
using System.Threading.Tasks;
using hc_browser_Settings2.IO.PipeClient;
using Xunit;

namespace hc_browser_Settings2.Tests
{
    public class PipeClientTests
    {
        [Fact]
        public void CommandIsAnsweredWithItsPacketIdAndRepliesAreNotAnswered()
        {
            using var browser = new BrowserEnd("hc_test_answer");
            // The callback echoes the request's DataInfo inside an Ok packet, so the answer shows
            // which packet it came from.
            var handler = new PipeClientHandler("hc_test_answer",
                packet => Task.FromResult(Packet.CreateDataPacket(IpcCmd.Ok, DataType.Json, packet.DataInfo)));
            handler.Connect();
            browser.Accept();
            var reply = new Packet("hc_browser", PacketType.Res, Category.Info, Packet.CreateDataPacket(IpcCmd.Ok, DataType.Json, "Earlier"));
            var request = new Packet("hc_browser", PacketType.Send, Category.Command, Packet.CreateDataPacket("x", DataType.Json, "Ping"));

            // The Res packet goes first; if the client answered replies too, the first packet read
            // back would carry Earlier instead of Ping.
            browser.Write(reply);
            browser.Write(request);

            var answer = browser.Read();
            // The expected answer is a Res packet in the Info category that carries the request's
            // PacketId and the echoed Ping.
            Assert.Equal((PacketType.Res, Category.Info, request.PacketId, "Ping"),
                (answer.PacketType, answer.Category, answer.PacketId, answer.DataInfo));
        }

        [Fact]
        public void ClientReconnectsAfterTheBrowserCloses()
        {
            // A callback returning null is enough here, as no command is sent.
            var handler = new PipeClientHandler("hc_test_reconnect", _ => Task.FromResult<IPacketData>(null));
            using (var first = new BrowserEnd("hc_test_reconnect"))
            {
                handler.Connect();
                first.Accept();
            }

            // Connect is not called again, so this Accept depends on the handler reconnecting by
            // itself after the first end closed.
            using var second = new BrowserEnd("hc_test_reconnect");
            second.Accept();
        }

        [Fact]
        public void LogKeepsOneOldGenerationPastTheSizeLimit()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            Logger.LogFileDirectory = folder;
            // A size limit of zero makes every write exceed it, so each write rolls the current
            // file over.
            Logger.LogFileSize = 0;
            try
            {
                Logger.WriteToFile("first");
                Logger.WriteToFile("second");
            }
            finally
            {
                // Logger settings are static, so the limit is raised again even if a write throws.
                Logger.LogFileSize = 1;
            }

            // After two rollovers no .txt remains and exactly one .old exists: the second rollover
            // replaced the generation that held first.
            Assert.Empty(Directory.GetFiles(folder, "*.txt"));
            var old = File.ReadAllText(Assert.Single(Directory.GetFiles(folder, "*.old")));
            Assert.Contains("second", old);
            Assert.DoesNotContain("first", old);
        }
    }
}
