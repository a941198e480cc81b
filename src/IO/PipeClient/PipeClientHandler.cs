/*
 * Connects to a named pipe as a client, answers command packets arriving on it, and sends data or
 * error packets out through it. The constructor builds the Client and hooks its connection and
 * data events, and Connect starts it. After that, a closed pipe triggers an automatic reconnect.
 * Incoming packets that pass the type and category filter are answered with the registration
 * handler's result and then handed to SendHandler together with the connection.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace hc_browser_Settings2.IO.PipeClient
{
    internal class PipeClientHandler
    {
        public readonly Client Connection;

        public string Name { get; }

        public Func<Packet, Task<IPacketData>> RegistrationHandler { get; set; }
        public Action<Packet, Client> SendHandler { get; set; }

        public PipeClientHandler(string name, Func<Packet, Task<IPacketData>> registrationHandler)
        {
            Name = name;
            RegistrationHandler = registrationHandler;
            Connection = new Client("client-name", new ClientConnectionInfoData { ConnectionName = name }, "client-registration");
            Connection.PipeConnection += OnConnectionChanged;
            Connection.DataReceived += OnDataReceived;
        }

        public void Connect()
        {
            Connection?.Connect();
        }

        private void OnDataReceived(object sender, Client.PipeEventArgs a)
        {
            Packet clientPacketFromBytes = a.Packet;

            try
            {
                // Only Send or Heartbeat packets in category Command or CommandDataInfo get past
                // these checks. Anything else is dropped without a reply.
                if (clientPacketFromBytes.PacketType == PacketType.Registration)
                    return;
                if (clientPacketFromBytes.PacketType == PacketType.Ack)
                    return;
                if (clientPacketFromBytes.PacketType == PacketType.Res)
                    return;
                if (clientPacketFromBytes.PacketType != PacketType.Send && clientPacketFromBytes.PacketType != PacketType.Heartbeat)
                    return;
                if (clientPacketFromBytes.Category != Category.CommandDataInfo && clientPacketFromBytes.Category != Category.Command)
                    return;

                if (RegistrationHandler != null)
                {
                    // .Result blocks until the handler's task finishes. The reply is addressed to
                    // the IdSender and carries the incoming PacketId so the sender can match it.
                    // If the handler throws, SendHandler is skipped and the catch replies with an
                    // error instead.
                    Connection.WriteBytes(new Packet(clientPacketFromBytes.IdSender, PacketType.Res, Category.Info, RegistrationHandler.Invoke(clientPacketFromBytes).Result, clientPacketFromBytes.PacketId));
                }

                SendHandler?.Invoke(clientPacketFromBytes, Connection);
            }
            catch (Exception e)
            {
                string err = e.Message;

                // A faulted task surfaces through .Result as an AggregateException, so the inner
                // message is the useful one. When it says the other end of the pipe is gone, no
                // error reply is attempted.
                if (e.InnerException != null)
                {
                    err = e.InnerException.Message;
                    if( err == "There is no process on the other end of the pipe.")
                        return;
                }
                
                Connection.WriteBytes(new Packet(clientPacketFromBytes.IdSender, PacketType.Res, Category.Error, err, clientPacketFromBytes.PacketId, DataType.Json, null, Security.None));
            }
        }

        public void SendData<T>(T data, string idReceiver)
        {
            IPacketData pData = Packet.CreateDataPacket<T>(data, DataType.Json, idReceiver, Security.None); 

            // Differs from SendException only in using Category.Info. The packet is addressed to
            // the server id, and the real receiver travels inside the data packet.
            Connection.WriteBytes(new Packet(Constants.IdServer, PacketType.Send, Category.Info, pData));
        }

        public void SendException<T>(T data, string idReceiver)
        {
            IPacketData pData = Packet.CreateDataPacket<T>(data, DataType.Json, idReceiver, Security.None);

            Connection.WriteBytes(new Packet(Constants.IdServer, PacketType.Send, Category.Error, pData));
        }

        public static string GetAssemblyGuid()
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var attributes = assembly.GetCustomAttributes(true);
            // Returns the value of the last GuidAttribute found, or an empty string when the
            // assembly has none.
            var guid = "";
            foreach (var attribute in attributes)
            {
                if (attribute is GuidAttribute)
                {
                    guid = ((GuidAttribute)attribute).Value;
                }
            }
            return guid;
        }

        private void OnConnectionChanged(object sender, Client.ConnectionEventArgs a)
        {
            if (a.PipeState == PipeState.Closed)
            {
                Connection?.Connect();
            }
        }
    }
}
