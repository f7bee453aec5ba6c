// Stand-in for Google.Protobuf.CodedOutputStream: writes the protobuf wire format to a stream or a byte array, and computes encoded sizes.
using System.IO;
using System.Text;

namespace Google.Protobuf
{
    public sealed class CodedOutputStream
    {
        private readonly Stream output;

        public CodedOutputStream(Stream output) { this.output = output; }

        /// <summary>Writes into the array from its start; writing past its end throws.</summary>
        public CodedOutputStream(byte[] flatArray) : this(new MemoryStream(flatArray)) { }

        /// <summary>
        /// Bytes go straight to the stream, so Flush only flushes that stream; Google.Protobuf
        /// buffers writes and Flush moves the buffer out.
        /// </summary>
        public void Flush() { output.Flush(); }

        public void WriteRawTag(byte b1) { output.WriteByte(b1); }
        public void WriteRawTag(byte b1, byte b2) { output.WriteByte(b1); output.WriteByte(b2); }

        internal void WriteTag(uint tag) { WriteVarint(tag); }

        public void WriteInt32(int value) { WriteVarint((ulong)(long)value); }
        public void WriteInt64(long value) { WriteVarint((ulong)value); }
        public void WriteBool(bool value) { output.WriteByte(value ? (byte)1 : (byte)0); }
        public void WriteEnum(int value) { WriteInt32(value); }
        internal void WriteLength(int length) { WriteVarint((uint)length); }

        public void WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteLength(bytes.Length);
            output.Write(bytes, 0, bytes.Length);
        }

        internal void WriteBytes(ByteString value)
        {
            WriteLength(value.Length);
            output.Write(value.bytes, 0, value.Length);
        }

        public void WriteMessage(IMessage value)
        {
            WriteLength(value.CalculateSize());
            value.WriteTo(this);
        }

        private void WriteVarint(ulong value)
        {
            while (value >= 0x80)
            {
                output.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            output.WriteByte((byte)value);
        }

        internal static int ComputeVarintSize(ulong value)
        {
            int size = 1;
            while (value >= 0x80) { value >>= 7; size++; }
            return size;
        }

        public static int ComputeInt32Size(int value) { return value >= 0 ? ComputeVarintSize((uint)value) : 10; }
        public static int ComputeInt64Size(long value) { return ComputeVarintSize((ulong)value); }
        public static int ComputeEnumSize(int value) { return ComputeInt32Size(value); }
        internal static int ComputeLengthSize(int length) { return ComputeVarintSize((uint)length); }

        public static int ComputeStringSize(string value)
        {
            int byteCount = Encoding.UTF8.GetByteCount(value);
            return ComputeLengthSize(byteCount) + byteCount;
        }

        internal static int ComputeBytesSize(ByteString value) { return ComputeLengthSize(value.Length) + value.Length; }

        public static int ComputeMessageSize(IMessage value)
        {
            int size = value.CalculateSize();
            return ComputeLengthSize(size) + size;
        }
    }
}
