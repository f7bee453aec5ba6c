// Stand-in for Google.Protobuf.CodedInputStream: reads the protobuf wire format (varint, length-delimited; unknown fields of any wire type are skipped) from a byte array.
using System;
using System.Text;

namespace Google.Protobuf
{
    public sealed class CodedInputStream
    {
        private readonly byte[] buffer;
        private int pos;
        private int limit;

        public CodedInputStream(byte[] buffer)
        {
            this.buffer = buffer;
            limit = buffer.Length;
        }

        internal uint LastTag { get; private set; }

        internal bool IsAtEnd { get { return pos >= limit; } }

        /// <summary>Returns 0 at the end of the input or of the message being read.</summary>
        public uint ReadTag()
        {
            if (pos >= limit) return LastTag = 0;
            LastTag = ReadRawVarint32();
            if (LastTag >> 3 == 0) throw new InvalidProtocolBufferException("Invalid tag " + LastTag);
            return LastTag;
        }

        public void SkipLastField()
        {
            switch (LastTag & 7)
            {
                case 0: ReadRawVarint64(); break;
                case 1: Skip(8); break;
                case 2: Skip(ReadLength()); break;
                case 3:
                    uint end = (LastTag & ~7u) | 4;
                    uint tag;
                    while ((tag = ReadTag()) != end)
                    {
                        if (tag == 0) throw new InvalidProtocolBufferException("Unterminated group");
                        SkipLastField();
                    }
                    break;
                case 5: Skip(4); break;
                default: throw new InvalidProtocolBufferException("Invalid wire type in tag " + LastTag);
            }
        }

        public int ReadInt32() { return (int)ReadRawVarint64(); }
        public long ReadInt64() { return (long)ReadRawVarint64(); }
        public bool ReadBool() { return ReadRawVarint64() != 0; }
        public int ReadEnum() { return ReadInt32(); }
        internal int ReadLength() { return (int)ReadRawVarint32(); }

        public string ReadString() { return Encoding.UTF8.GetString(Take(ReadLength())); }

        public ByteString ReadBytes() { return new ByteString(Take(ReadLength()).ToArray()); }

        public void ReadMessage(IMessage message)
        {
            // Google.Protobuf counts nesting here and throws past its recursion limit (100 by
            // default); this stub has no depth limit.
            int oldLimit = PushLimit(ReadLength());
            message.MergeFrom(this);
            limit = oldLimit;
        }

        internal int PushLimit(int length)
        {
            if (length < 0 || length > limit - pos) throw Truncated();
            int old = limit;
            limit = pos + length;
            return old;
        }

        internal void PopLimit(int oldLimit) { limit = oldLimit; }

        private uint ReadRawVarint32() { return (uint)ReadRawVarint64(); }

        private ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                if (pos >= limit) throw Truncated();
                byte b = buffer[pos++];
                result |= (ulong)(b & 0x7F) << shift;
                if (b < 0x80) return result;
            }
            throw new InvalidProtocolBufferException("Malformed varint");
        }

        private ReadOnlySpan<byte> Take(int count)
        {
            if (count < 0 || count > limit - pos) throw Truncated();
            var span = new ReadOnlySpan<byte>(buffer, pos, count);
            pos += count;
            return span;
        }

        private void Skip(int count) { Take(count); }

        private static InvalidProtocolBufferException Truncated()
        {
            return new InvalidProtocolBufferException("Input ended in the middle of a field");
        }
    }
}
