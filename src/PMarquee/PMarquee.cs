/*
 * Defines one wire message holding a string and two 32-bit integers, encoded in the protocol
 * buffers binary format through Google.Protobuf. The static parser creates an empty instance and
 * fills it through MergeFrom. WriteTo emits only fields that differ from their defaults, and
 * CalculateSize must count exactly those bytes.
 */
using pb = global::Google.Protobuf;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PMarquee {

  #region Messages
  public sealed class STC_Marquee_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Marquee_MSG> _parser = new pb::MessageParser<STC_Marquee_MSG>(() => new STC_Marquee_MSG());

    public static pb::MessageParser<STC_Marquee_MSG> Parser { get { return _parser; } }

    public const int InfoFieldNumber = 1;
    private string info_ = "";
    public string Info {
      get { return info_; }
      set {
        // Null is rejected with an ArgumentNullException, so Info is never null and the Length
        // checks below cannot throw; use an empty string to clear it.
        info_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int NumFieldNumber = 2;
    private int num_;
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    public const int WeightTypeFieldNumber = 3;
    private int weightType_;
    public int WeightType {
      get { return weightType_; }
      set {
        weightType_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Raw tags are (field number << 3) | wire type: 10 is field 1 length-delimited, 16 is field
      // 2 varint, 24 is field 3 varint.
      if (Info.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Info);
      }
      if (Num != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Num);
      }
      if (WeightType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(WeightType);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Info.Length != 0) {
        // Example: Info "abc" costs 1 tag byte, 1 length byte and 3 bytes, which is 5, and Num 300
        // costs 1 + 2 = 3, so the total is 8.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Info);
      }
      if (Num != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (WeightType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WeightType);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // A field sent twice keeps the later value, and unknown tags are skipped without being
      // stored.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Info = input.ReadString();
            break;
          }
          case 16: {
            Num = input.ReadInt32();
            break;
          }
          case 24: {
            WeightType = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
