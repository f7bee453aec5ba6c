using System;
using System.Buffers.Binary;
using System.IO;

namespace GEngine.Message
{
    /// <summary>
    /// Reads and writes the 10-byte frame header (int32 total length, int32 serial, int16 message
    /// id) in network byte order (big-endian), the order the game server uses. The write methods
    /// return the index after the written value.
    /// </summary>
    public static class MessageUtils
    {
        public static int writeIntToBuffer(this byte[] buffer, int value, int index)
        {
            BinaryPrimitives.WriteInt32BigEndian(buffer.AsSpan(index), value);
            return index + 4;
        }

        public static int writeShortToBuffer(this byte[] buffer, short value, int index)
        {
            BinaryPrimitives.WriteInt16BigEndian(buffer.AsSpan(index), value);
            return index + 2;
        }

        public static int writeByteToBuffer(this byte[] buffer, byte value, int index)
        {
            buffer[index] = value;
            return index + 1;
        }

        public static int readInt32FromBuffer(this byte[] buffer, int offset)
        {
            return BinaryPrimitives.ReadInt32BigEndian(buffer.AsSpan(offset));
        }

        public static short readShortFromBuffer(this byte[] buffer, int offset)
        {
            return BinaryPrimitives.ReadInt16BigEndian(buffer.AsSpan(offset));
        }

        public static int readInt32FromStream(Stream stream)
        {
            byte[] b = new byte[4];
            stream.ReadExactly(b, 0, 4);
            return BinaryPrimitives.ReadInt32BigEndian(b);
        }

        public static short readShortFromStream(Stream stream)
        {
            byte[] b = new byte[2];
            stream.ReadExactly(b, 0, 2);
            return BinaryPrimitives.ReadInt16BigEndian(b);
        }
    }
}
