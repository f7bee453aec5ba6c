/*
 * Defines item messages in the Protocol Buffers binary format. Each class writes its fields with
 * WriteTo, predicts the byte count with CalculateSize, and rebuilds itself from a stream with
 * MergeFrom; the static Parser creates a fresh instance to fill. WriteTo and CalculateSize test
 * the same default-value conditions, so a field left at zero or empty adds no bytes. MergeFrom
 * reads until ReadTag returns 0 at end of input, switches on the raw tag and skips any tag it does
 * not handle. STC_Get_All_Bag_MSG nests a repeated list of PDef.DItem messages next to a 64-bit
 * value.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PItem {

  #region Messages
  public sealed class CTS_Bulletin_MSG : pb::IMessage {
    /// <summary>
    /// Parser builds each instance through this factory lambda, so parsing starts from a message
    /// whose NotNull is 0.
    /// </summary>
    private static readonly pb::MessageParser<CTS_Bulletin_MSG> _parser = new pb::MessageParser<CTS_Bulletin_MSG>(() => new CTS_Bulletin_MSG());

    public static pb::MessageParser<CTS_Bulletin_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the proto3 default and is omitted, so a message with NotNull 0 encodes to zero
      // bytes and parses back as 0.
      if (NotNull != 0) {
        // Tag 8 is field 1 shifted left three bits with wire type 0 (varint): (1 << 3) | 0 = 8.
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // One tag byte plus the varint: NotNull 5 gives 1 + 1 = 2, while -1 is sign-extended to 10
        // varint bytes, giving 11. This must test the same condition as WriteTo.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop; a repeated tag 8 overwrites, so
      // the last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped rather than rejected, so input carrying extra fields still
            // parses.
            input.SkipLastField();
            break;
          case 8: {
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed class CTS_Get_All_Bag_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Get_All_Bag_MSG> _parser = new pb::MessageParser<CTS_Get_All_Bag_MSG>(() => new CTS_Get_All_Bag_MSG());

    public static pb::MessageParser<CTS_Get_All_Bag_MSG> Parser { get { return _parser; } }

    /// <summary>
    /// With no fields, nothing is written and CalculateSize below returns 0 to match.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
    }

    public int CalculateSize() {
      int size = 0;
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag falls to the default case, so each field in the input is skipped and the
      // instance stays unchanged.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  public sealed class STC_Bulletin_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Bulletin_MSG> _parser = new pb::MessageParser<STC_Bulletin_MSG>(() => new STC_Bulletin_MSG());

    public static pb::MessageParser<STC_Bulletin_MSG> Parser { get { return _parser; } }

    public const int TextFieldNumber = 1;
    /// <summary>
    /// Starts empty rather than null, and the setter's CheckNotNull throws ArgumentNullException on
    /// null, so the Length tests below never meet a null.
    /// </summary>
    private string text_ = "";
    public string Text {
      get { return text_; }
      set {
        text_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Text.Length != 0) {
        // Tag 10 = (1 << 3) | 2; wire type 2 is length-delimited, so a varint UTF-8 byte count
        // precedes the text.
        output.WriteRawTag(10);
        output.WriteString(Text);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Text.Length != 0) {
        // Length prefix plus UTF-8 bytes: "abc" gives 1 + 1 + 3 = 5. Non-ASCII characters take
        // more than one byte, so Text.Length serves only the empty test.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Text);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Text = input.ReadString();
            break;
          }
        }
      }
    }

  }

  public sealed class STC_Diamond_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Diamond_MSG> _parser = new pb::MessageParser<STC_Diamond_MSG>(() => new STC_Diamond_MSG());

    public static pb::MessageParser<STC_Diamond_MSG> Parser { get { return _parser; } }

    /// <summary>
    /// As in CTS_Get_All_Bag_MSG, there are no fields: nothing is written, the size is 0 and all
    /// input fields are skipped.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
    }

    public int CalculateSize() {
      int size = 0;
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  public sealed class STC_Get_All_Bag_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Get_All_Bag_MSG> _parser = new pb::MessageParser<STC_Get_All_Bag_MSG>(() => new STC_Get_All_Bag_MSG());

    public static pb::MessageParser<STC_Get_All_Bag_MSG> Parser { get { return _parser; } }

    public const int BagItemsFieldNumber = 1;
    /// <summary>
    /// Codec for the repeated field. Tag 10 is field 1 with the length-delimited wire type, and
    /// each element is read back through DItem's own Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_bagItems_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
    /// <summary>
    /// Readonly with a getter only, so callers fill or clear the list in place; an empty list
    /// writes nothing.
    /// </summary>
    private readonly pbc::RepeatedField<global::PDef.DItem> bagItems_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> BagItems {
      get { return bagItems_; }
    }

    public const int DiamondFieldNumber = 2;
    private long diamond_;
    public long Diamond {
      get { return diamond_; }
      set {
        diamond_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Each element goes out as its own tag 10 record in list order, before Diamond, which keeps
      // field numbers ascending.
      bagItems_.WriteTo(output, _repeated_bagItems_codec);
      // Tag 16 = (2 << 3) | 0. A Diamond of 0 is omitted, and a negative value costs 10 varint
      // bytes.
      if (Diamond != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Diamond);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Must count exactly what WriteTo emits, since an outer stream or length prefix relies on
      // this total.
      size += bagItems_.CalculateSize(_repeated_bagItems_codec);
      if (Diamond != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Diamond);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Appends rather than replaces, so a repeated tag 10 or a second MergeFrom on the same
            // instance accumulates items, while Diamond keeps the last value read.
            bagItems_.AddEntriesFrom(input, _repeated_bagItems_codec);
            break;
          }
          case 16: {
            Diamond = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
