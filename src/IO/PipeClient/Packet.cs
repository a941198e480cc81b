using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace hc_browser_Settings2.IO.PipeClient
{
    public interface IPacketData
    {
        string Data { get; }
        DataType DataType { get; }
        string DataInfo { get; }
        Security Security { get; }
    }

    /// <summary>
    /// One message on the pipe. Its data is JSON text, and DataInfo names the command. On the wire
    /// each packet is a 4-byte little-endian length followed by the packet as UTF-8 JSON.
    /// </summary>
    public class Packet
    {
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        public string IdSender { get; set; }
        public PacketType PacketType { get; set; }
        public Category Category { get; set; }
        public string PacketId { get; set; }
        public string Data { get; set; }
        public DataType DataType { get; set; }
        public string DataInfo { get; set; }
        public Security Security { get; set; }

        public Packet()
        {
        }

        public Packet(string idSender, PacketType packetType, Category category, IPacketData data)
            : this(idSender, packetType, category, data, Guid.NewGuid().ToString("N"))
        {
        }

        public Packet(string idSender, PacketType packetType, Category category, IPacketData data, string packetId)
            : this(idSender, packetType, category, data.Data, packetId, data.DataType, data.DataInfo, data.Security)
        {
        }

        public Packet(string idSender, PacketType packetType, Category category, string data, string packetId,
            DataType dataType, string dataInfo, Security security)
        {
            IdSender = idSender;
            PacketType = packetType;
            Category = category;
            Data = data;
            PacketId = packetId;
            DataType = dataType;
            DataInfo = dataInfo;
            Security = security;
        }

        public T ConvertData<T>()
        {
            return JsonSerializer.Deserialize<T>(Data, JsonOptions);
        }

        public static IPacketData CreateDataPacket<T>(T data, DataType dataType, string dataInfo, Security security = Security.None)
        {
            return new PacketData(JsonSerializer.Serialize(data, JsonOptions), dataType, dataInfo, security);
        }

        public static void WriteTo(Stream stream, Packet packet)
        {
            var body = JsonSerializer.SerializeToUtf8Bytes(packet, JsonOptions);
            var frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, body.Length);
            body.CopyTo(frame, 4);
            stream.Write(frame);
            stream.Flush();
        }

        /// <summary>
        /// Returns null when the pipe has ended.
        /// </summary>
        public static Packet ReadFrom(Stream stream)
        {
            var head = new byte[4];
            if (stream.ReadAtLeast(head, 4, false) < 4) return null;
            var body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
            stream.ReadExactly(body);
            return JsonSerializer.Deserialize<Packet>(Encoding.UTF8.GetString(body), JsonOptions);
        }

        private record PacketData(string Data, DataType DataType, string DataInfo, Security Security) : IPacketData;

        public class NameData<T>
        {
            public NameData(T name)
            {
                Name = name;
            }

            public T Name { get; set; }
        }

        public class NameValueData<T1, T2>
        {
            public NameValueData(T1 name, T2 value)
            {
                Name = name;
                Value = value;
            }

            public T1 Name { get; set; }
            public T2 Value { get; set; }
        }
    }
}
