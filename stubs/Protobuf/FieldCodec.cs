// Stand-in for Google.Protobuf.FieldCodec: how one repeated field's values are tagged, written, read and sized.
using System;

namespace Google.Protobuf
{
    public static class FieldCodec
    {
        public static FieldCodec<string> ForString(uint tag) { return new FieldCodec<string>(tag, (o, v) => o.WriteString(v), i => i.ReadString(), CodedOutputStream.ComputeStringSize); }
        public static FieldCodec<ByteString> ForBytes(uint tag) { return new FieldCodec<ByteString>(tag, (o, v) => o.WriteBytes(v), i => i.ReadBytes(), CodedOutputStream.ComputeBytesSize); }
        public static FieldCodec<int> ForInt32(uint tag) { return new FieldCodec<int>(tag, (o, v) => o.WriteInt32(v), i => i.ReadInt32(), CodedOutputStream.ComputeInt32Size); }

        public static FieldCodec<T> ForMessage<T>(uint tag, MessageParser<T> parser) where T : IMessage
        {
            return new FieldCodec<T>(tag, (o, v) => o.WriteMessage(v), i =>
            {
                T message = parser.CreateTemplate();
                i.ReadMessage(message);
                return message;
            }, v => CodedOutputStream.ComputeMessageSize(v));
        }
    }

    public sealed class FieldCodec<T>
    {
        internal readonly uint Tag;
        internal readonly Action<CodedOutputStream, T> Write;
        internal readonly Func<CodedInputStream, T> Read;
        internal readonly Func<T, int> Size;

        internal FieldCodec(uint tag, Action<CodedOutputStream, T> write, Func<CodedInputStream, T> read, Func<T, int> size)
        {
            Tag = tag;
            Write = write;
            Read = read;
            Size = size;
        }

        /// <summary>Scalar numeric (value type) lists are packed when the tag has the length-delimited wire type.</summary>
        internal static bool IsPacked(uint tag) { return typeof(T).IsValueType && (tag & 7) == 2; }
    }
}
