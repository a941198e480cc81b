using System;
using System.Threading.Tasks;

namespace hc_browser_Settings2.IO.PipeClient
{
    /// <summary>
    /// The program's access to one named pipe: a PipeClientHandler that answers incoming commands
    /// through the given handler.
    /// </summary>
    public class PipeCtrl
    {
        private readonly PipeClientHandler _handler;

        public PipeCtrl(string name, Func<Packet, Task<IPacketData>> handler)
        {
            _handler = new PipeClientHandler(name, handler);
        }

        public Client IO => _handler.Connection;

        public void BeginConnectServer()
        {
            _handler.Connect();
        }

        public void LogInfo(string info, string source)
        {
            Logger.WriteToFile(source + @": " + info);
        }
    }
}
