using System;
using System.IO.Pipes;
using System.Threading.Tasks;
using hc_browser_Settings2.IO.PipeClient;
using Xunit;

// The pipe tests share the static Logger settings; they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace hc_browser_Settings2.Tests
{
    /// <summary>
    /// The browser's end of a pipe, played by the test.
    /// </summary>
    internal sealed class BrowserEnd : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        private readonly NamedPipeServerStream _server;

        public BrowserEnd(string name)
        {
            _server = new NamedPipeServerStream(name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }

        /// <summary>
        /// Waits for the program's client and its registration.
        /// </summary>
        public void Accept()
        {
            Assert.True(_server.WaitForConnectionAsync().Wait(Timeout), "no client connected");
            Assert.Equal(PacketType.Registration, Read().PacketType);
        }

        public Packet Read()
        {
            var read = Task.Run(() => Packet.ReadFrom(_server));
            Assert.True(read.Wait(Timeout), "nothing arrived");
            return read.Result;
        }

        public void Write(Packet packet)
        {
            Packet.WriteTo(_server, packet);
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }
}
