// Stand-in for Google.Protobuf's message interface, parser and helpers, trimmed to the non-generic IMessage (no Descriptor) that the files in src/P*/ implement.
using System;
using System.IO;

namespace Google.Protobuf
{
    public interface IMessage
    {
        void MergeFrom(CodedInputStream input);
        void WriteTo(CodedOutputStream output);
        int CalculateSize();
    }

    public sealed class MessageParser<T> where T : IMessage
    {
        private readonly Func<T> factory;

        public MessageParser(Func<T> factory) { this.factory = factory; }

        internal T CreateTemplate() { return factory(); }

        /// <summary>
        /// A null array throws NullReferenceException here; Google.Protobuf throws
        /// ArgumentNullException.
        /// </summary>
        public T ParseFrom(byte[] data) { return Parse(new CodedInputStream(data)); }

        public T ParseFrom(ByteString data) { return Parse(new CodedInputStream(data.bytes)); }

        public T ParseFrom(Stream input)
        {
            var ms = new MemoryStream();
            input.CopyTo(ms);
            return ParseFrom(ms.ToArray());
        }

        private T Parse(CodedInputStream input)
        {
            T message = factory();
            message.MergeFrom(input);
            return message;
        }
    }

    public static class MessageExtensions
    {
        public static byte[] ToByteArray(this IMessage message)
        {
            // Google.Protobuf checks afterwards that the array was exactly filled and throws if
            // not; here an overcounted size leaves zero bytes at the end.
            var result = new byte[message.CalculateSize()];
            var output = new CodedOutputStream(result);
            message.WriteTo(output);
            output.Flush();
            return result;
        }

        public static ByteString ToByteString(this IMessage message)
        {
            return new ByteString(message.ToByteArray());
        }

        public static void WriteTo(this IMessage message, Stream output)
        {
            var coded = new CodedOutputStream(output);
            message.WriteTo(coded);
            coded.Flush();
        }
    }

    public static class ProtoPreconditions
    {
        public static T CheckNotNull<T>(T value, string name) where T : class
        {
            if (value == null) throw new ArgumentNullException(name);
            return value;
        }
    }

    public sealed class InvalidProtocolBufferException : IOException
    {
        internal InvalidProtocolBufferException(string message) : base(message) { }
    }
}

namespace Google.Protobuf.Reflection
{
    // The generated files alias this namespace (pbr); nothing in it is used.
    public static class ReflectionPlaceholder { }
}
