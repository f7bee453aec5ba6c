// Stand-in for the game server: the 10-byte frame both transports use (int32 total length, int32 serial, int16 message id, protobuf body).
using System;
using System.Buffers.Binary;
using Google.Protobuf;

namespace GameServer
{
    static class Frame
    {
        // The client's MessageUtils fixes the order; big-endian (network order) is the default, and a
        // frame whose id only reads right little-endian is answered little-endian.
        public static bool Decode(byte[] data, out int id, out byte[] body, out bool little)
        {
            id = 0; body = null; little = false;
            if (data == null || data.Length < 10) return false;
            id = BinaryPrimitives.ReadInt16BigEndian(data.AsSpan(8));
            int lid = BinaryPrimitives.ReadInt16LittleEndian(data.AsSpan(8));
            if (BinaryPrimitives.ReadInt32BigEndian(data) != data.Length && (BinaryPrimitives.ReadInt32LittleEndian(data) == data.Length || lid == 9998))
            {
                little = true;
                id = lid;
            }
            body = data.AsSpan(10).ToArray();
            return true;
        }

        public static byte[] Encode(int id, IMessage msg, bool little)
        {
            byte[] body = msg.ToByteArray();
            var buf = new byte[body.Length + 10];
            if (little)
            {
                BinaryPrimitives.WriteInt32LittleEndian(buf, buf.Length);
                BinaryPrimitives.WriteInt16LittleEndian(buf.AsSpan(8), (short)id);
            }
            else
            {
                BinaryPrimitives.WriteInt32BigEndian(buf, buf.Length);
                BinaryPrimitives.WriteInt16BigEndian(buf.AsSpan(8), (short)id);
            }
            body.CopyTo(buf, 10);
            return buf;
        }

        public static T Parse<T>(byte[] b) where T : IMessage, new()
        {
            return new MessageParser<T>(() => new T()).ParseFrom(b);
        }
    }
}
