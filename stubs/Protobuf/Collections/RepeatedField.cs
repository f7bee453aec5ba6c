// Stand-in for Google.Protobuf.Collections.RepeatedField<T>: a list field that reads packed and unpacked entries and writes per its codec.
using System.Collections;
using System.Collections.Generic;

namespace Google.Protobuf.Collections
{
    /// <summary>
    /// Equals and GetHashCode are not overridden here, so two lists with equal items compare
    /// unequal, unlike Google.Protobuf's RepeatedField.
    /// </summary>
    public sealed class RepeatedField<T> : IList<T>
    {
        private readonly List<T> list = new List<T>();

        public void AddEntriesFrom(CodedInputStream input, FieldCodec<T> codec)
        {
            if (FieldCodec<T>.IsPacked(input.LastTag))
            {
                int oldLimit = input.PushLimit(input.ReadLength());
                while (!input.IsAtEnd) list.Add(codec.Read(input));
                input.PopLimit(oldLimit);
            }
            else
            {
                list.Add(codec.Read(input));
            }
        }

        public int CalculateSize(FieldCodec<T> codec)
        {
            if (list.Count == 0) return 0;
            int tagSize = CodedOutputStream.ComputeVarintSize(codec.Tag);
            int dataSize = DataSize(codec);
            if (FieldCodec<T>.IsPacked(codec.Tag))
                return tagSize + CodedOutputStream.ComputeLengthSize(dataSize) + dataSize;
            return tagSize * list.Count + dataSize;
        }

        public void WriteTo(CodedOutputStream output, FieldCodec<T> codec)
        {
            if (list.Count == 0) return;
            if (FieldCodec<T>.IsPacked(codec.Tag))
            {
                output.WriteTag(codec.Tag);
                output.WriteLength(DataSize(codec));
                foreach (T item in list) codec.Write(output, item);
            }
            else
            {
                foreach (T item in list)
                {
                    output.WriteTag(codec.Tag);
                    codec.Write(output, item);
                }
            }
        }

        private int DataSize(FieldCodec<T> codec)
        {
            int size = 0;
            foreach (T item in list) size += codec.Size(item);
            return size;
        }

        public T this[int index] { get { return list[index]; } set { list[index] = value; } }
        public int Count { get { return list.Count; } }
        public bool IsReadOnly { get { return false; } }
        /// <summary>
        /// Null items are accepted by Add, Insert and the indexer here; Google.Protobuf's
        /// RepeatedField throws ArgumentNullException for them.
        /// </summary>
        public void Add(T item) { list.Add(item); }
        public void AddRange(IEnumerable<T> values) { list.AddRange(values); }
        public void Clear() { list.Clear(); }
        public bool Contains(T item) { return list.Contains(item); }
        public void CopyTo(T[] array, int arrayIndex) { list.CopyTo(array, arrayIndex); }
        public int IndexOf(T item) { return list.IndexOf(item); }
        public void Insert(int index, T item) { list.Insert(index, item); }
        public bool Remove(T item) { return list.Remove(item); }
        public void RemoveAt(int index) { list.RemoveAt(index); }
        public IEnumerator<T> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
