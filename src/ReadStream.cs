using System.IO;
using System.Text;

namespace Utils
{
    /// <summary>
    /// Reads the config tables (StreamingAssets/data): little-endian numbers, bool and byte as one
    /// byte, string as a uint16 byte length followed by UTF-8 bytes (StreamingAssets/make_data.py).
    /// </summary>
    public class ReadStream
    {
        private readonly BinaryReader reader;

        public ReadStream(byte[] data)
        {
            reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8);
        }

        public int ReadInt() { return reader.ReadInt32(); }
        public short ReadShort() { return reader.ReadInt16(); }
        public long ReadLong() { return reader.ReadInt64(); }
        public float ReadFloat() { return reader.ReadSingle(); }
        public double ReadDouble() { return reader.ReadDouble(); }
        public bool ReadBool() { return reader.ReadByte() != 0; }
        public byte ReadByte() { return reader.ReadByte(); }

        /// <summary>The flag is accepted and ignored: every string has the same encoding. Never null.</summary>
        public string ReadString(bool flag = true)
        {
            int len = reader.ReadUInt16();
            return len == 0 ? "" : Encoding.UTF8.GetString(reader.ReadBytes(len));
        }
    }
}
