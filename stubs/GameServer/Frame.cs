// Stand-in for the game server: the 10-byte frame both transports use (int32 total length, int32 serial, int16 message id, protobuf body).
using System;
using System.Buffers.Binary;
using Google.Protobuf;

namespace GameServer
{
    static class Frame
    {
        // Big-endian (network order), as the client's MessageUtils writes it.
        public static bool Decode(byte[] data, out int id, out byte[] body)
        {
            id = 0; body = null;
            if (data == null || data.Length < 10) return false;
            id = BinaryPrimitives.ReadInt16BigEndian(data.AsSpan(8));
            body = data.AsSpan(10).ToArray();
            return true;
        }

        public static byte[] Encode(int id, IMessage msg)
        {
            byte[] body = msg.ToByteArray();
            var buf = new byte[body.Length + 10];
            BinaryPrimitives.WriteInt32BigEndian(buf, buf.Length);
            BinaryPrimitives.WriteInt16BigEndian(buf.AsSpan(8), (short)id);
            body.CopyTo(buf, 10);
            return buf;
        }

        public static T Parse<T>(byte[] b) where T : IMessage, new()
        {
            return new MessageParser<T>(() => new T()).ParseFrom(b);
        }
    }
}
