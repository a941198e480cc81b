using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace hc_browser_Settings2.IO.PipeClient
{
    /// <summary>
    /// Client end of a named pipe. Connect waits in the background for the server, registers, and
    /// raises DataReceived for each packet until the pipe ends, then raises Closed.
    /// </summary>
    public class Client
    {
        public class ConnectionEventArgs : EventArgs
        {
            public ConnectionEventArgs(PipeState pipeState)
            {
                PipeState = pipeState;
            }

            public PipeState PipeState { get; }
        }

        public class PipeEventArgs : EventArgs
        {
            public PipeEventArgs(Packet packet)
            {
                Packet = packet;
            }

            public Packet Packet { get; }
        }

        public event EventHandler<ConnectionEventArgs> PipeConnection;
        public event EventHandler<PipeEventArgs> DataReceived;

        private readonly string _name;
        private readonly ClientConnectionInfoData _connectionInfo;
        private readonly string _registration;
        private readonly object _writeLock = new();
        private NamedPipeClientStream _stream;

        public Client(string name, ClientConnectionInfoData connectionInfo, string registration)
        {
            _name = name;
            _connectionInfo = connectionInfo;
            _registration = registration;
        }

        public void Connect()
        {
            Task.Run(async () =>
            {
                using var stream = new NamedPipeClientStream(".", _connectionInfo.ConnectionName, PipeDirection.InOut, PipeOptions.Asynchronous);
                await stream.ConnectAsync();
                _stream = stream;
                try
                {
                    WriteBytes(new Packet(_name, PacketType.Registration, Category.Info,
                        Packet.CreateDataPacket(_registration, DataType.Json, _connectionInfo.ConnectionName)));
                    PipeConnection?.Invoke(this, new ConnectionEventArgs(PipeState.Connected));

                    while (Packet.ReadFrom(stream) is { } packet)
                        DataReceived?.Invoke(this, new PipeEventArgs(packet));
                }
                catch (IOException)
                {
                    // The other end went away; this ends the connection like a closed pipe.
                }
                finally
                {
                    _stream = null;
                }
                PipeConnection?.Invoke(this, new ConnectionEventArgs(PipeState.Closed));
            });
        }

        /// <summary>
        /// While no server is connected the packet is dropped, as nobody could read it.
        /// </summary>
        public void WriteBytes(Packet packet)
        {
            var stream = _stream;
            if (stream == null || !stream.IsConnected) return;

            lock (_writeLock)
                Packet.WriteTo(stream, packet);
        }
    }
}
