// Stand-in for Google.Protobuf.ByteString: an immutable byte sequence compared by content.
using System;

namespace Google.Protobuf
{
    public sealed class ByteString : IEquatable<ByteString>
    {
        internal readonly byte[] bytes;

        internal ByteString(byte[] bytes) { this.bytes = bytes; }

        public static ByteString Empty { get; } = new ByteString(new byte[0]);

        public int Length { get { return bytes.Length; } }

        public static ByteString CopyFrom(params byte[] bytes) { return new ByteString((byte[])bytes.Clone()); }

        public byte[] ToByteArray() { return (byte[])bytes.Clone(); }

        public bool Equals(ByteString other)
        {
            return !ReferenceEquals(other, null) && bytes.AsSpan().SequenceEqual(other.bytes);
        }

        public override bool Equals(object obj) { return Equals(obj as ByteString); }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.AddBytes(bytes);
            return hash.ToHashCode();
        }

        public static bool operator ==(ByteString a, ByteString b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(ByteString a, ByteString b) { return !(a == b); }
    }
}
