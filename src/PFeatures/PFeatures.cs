using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PFeatures {

  #region Messages
  /// <summary>
  /// One buff activity entry with an ActivityBuffId enum, two int64 values named as start and end
  /// times and two int32 levels; STC_BuffActivity_MSG sends a list of these.
  /// </summary>
  public sealed class BuffActivityInfo : pb::IMessage {
    /// <summary>
    /// The single shared parser; its factory hands out a fresh empty instance for every parse. The
    /// FieldCodec in STC_BuffActivity_MSG also reuses it to build each list element.
    /// </summary>
    private static readonly pb::MessageParser<BuffActivityInfo> _parser = new pb::MessageParser<BuffActivityInfo>(() => new BuffActivityInfo());

    public static pb::MessageParser<BuffActivityInfo> Parser { get { return _parser; } }

    /// <summary>
    /// Field number 1; on the wire it becomes tag 8, which is (1 &lt;&lt; 3) | 0, wire type 0
    /// meaning varint.
    /// </summary>
    public const int BuffIdFieldNumber = 1;
    /// <summary>
    /// Starts at the enum's zero value, which is also the value WriteTo leaves out, so a receiver
    /// cannot tell an explicit zero from an absent field.
    /// </summary>
    private global::PFeatures.ActivityBuffId buffId_ = 0;
    public global::PFeatures.ActivityBuffId BuffId {
      get { return buffId_; }
      set {
        buffId_ = value;
      }
    }

    public const int EndTimeFieldNumber = 2;
    private long endTime_;
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int HighLevelFieldNumber = 3;
    private int highLevel_;
    public int HighLevel {
      get { return highLevel_; }
      set {
        highLevel_ = value;
      }
    }

    public const int LowLevelFieldNumber = 4;
    private int lowLevel_;
    public int LowLevel {
      get { return lowLevel_; }
      set {
        lowLevel_ = value;
      }
    }

    public const int StartTimeFieldNumber = 5;
    private long startTime_;
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    /// <summary>
    /// Emits fields in ascending field-number order, each as a one-byte tag followed by a varint.
    /// Fields holding 0 are skipped, so a fully default instance writes zero bytes.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (BuffId != 0) {
        output.WriteRawTag(8);
        // The enum goes out as its int32 varint; a negative enum number would take ten bytes, as
        // ComputeEnumSize also counts.
        output.WriteEnum((int) BuffId);
      }
      // Tag 16 is field 2 with the varint wire type; int64 uses the same varint encoding as int32
      // but can need up to ten bytes.
      if (EndTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(EndTime);
      }
      if (HighLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(HighLevel);
      }
      if (LowLevel != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(LowLevel);
      }
      if (StartTime != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(StartTime);
      }
    }

    /// <summary>
    /// Must agree byte for byte with WriteTo: every condition there has a matching term here.
    /// Example: BuffId 2 and HighLevel 300 with the rest zero gives (1+1) + (1+2) = 5, since 300
    /// needs two varint bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (BuffId != 0) {
        // The leading 1 is the tag byte; every tag used in this file is below 128, so each fits in
        // a single varint byte.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) BuffId);
      }
      if (EndTime != 0L) {
        // Example: an EndTime of 1,000,000 needs 20 significant bits, so three varint bytes, and
        // the field costs 1 + 3 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (HighLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HighLevel);
      }
      if (LowLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LowLevel);
      }
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      return size;
    }

    /// <summary>
    /// Reads tag after tag until ReadTag returns 0 at the end of the input or of the current length
    /// limit. A field seen twice keeps its last value; fields absent from the input keep whatever
    /// this instance already held.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and not stored, so re-serializing drops them. This
            // includes a known field number arriving with another wire type, for example tag 9 for
            // field 1.
            input.SkipLastField();
            break;
          case 8: {
            // Assigns the backing field directly. The cast does not check the number against the
            // enum's named members, so an unknown value is kept as a plain number and written back
            // unchanged.
            buffId_ = (global::PFeatures.ActivityBuffId) input.ReadEnum();
            break;
          }
          case 16: {
            EndTime = input.ReadInt64();
            break;
          }
          case 24: {
            HighLevel = input.ReadInt32();
            break;
          }
          case 32: {
            LowLevel = input.ReadInt32();
            break;
          }
          case 40: {
            StartTime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with one int32 in field 1. When it is zero, WriteTo emits nothing and CalculateSize
  /// returns 0, so the encoded body is empty.
  /// </summary>
  public sealed class CTS_BuffActivity_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_BuffActivity_MSG> _parser = new pb::MessageParser<CTS_BuffActivity_MSG>(() => new CTS_BuffActivity_MSG());

    /// <summary>
    /// Used to parse incoming bytes: ParseFrom creates an instance through the factory and then
    /// runs MergeFrom on it.
    /// </summary>
    public static pb::MessageParser<CTS_BuffActivity_MSG> Parser { get { return _parser; } }

    /// <summary>
    /// Tag 8 on the wire: field 1, varint.
    /// </summary>
    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the default and is left out. Any other value costs one tag byte plus 1 to 5 varint
      // bytes when non-negative, or 10 bytes when negative.
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // Example: NotNull 1 encodes as bytes 08 01, size 2; NotNull -1 costs 1 + 10 = 11 because
        // negative int32 values are sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Runs until ReadTag yields 0; repeated tag-8 records overwrite one another, so the last one
      // wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skips a field of any other tag by its wire type, so extra fields in the input do not
            // break decoding.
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

  /// <summary>
  /// Same single-int32 shape as CTS_BuffActivity_MSG: field 1, tag 8, omitted when zero.
  /// </summary>
  public sealed class CTS_CrownV2_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_CrownV2_MSG> _parser = new pb::MessageParser<CTS_CrownV2_MSG>(() => new CTS_CrownV2_MSG());

    public static pb::MessageParser<CTS_CrownV2_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Writes bytes 08 followed by the varint, or nothing at all for zero.
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // Mirrors WriteTo; for NotNull 127 the result is 1 + 1 = 2, and for 128 it is 1 + 2 = 3,
        // since a varint byte carries seven bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until the end of input, dispatching on the raw tag value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  /// <summary>
  /// Another single-int32 message on field 1, encoded and decoded exactly like CTS_CrownV2_MSG.
  /// </summary>
  public sealed class CTS_Crown_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Crown_MSG> _parser = new pb::MessageParser<CTS_Crown_MSG>(() => new CTS_Crown_MSG());

    public static pb::MessageParser<CTS_Crown_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // A zero value produces an empty message body.
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // For any negative NotNull this returns 11: one tag byte plus ten varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// The last tag-8 value wins; unknown tags are skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  /// <summary>
  /// Single-int32 message whose field 1 is named Day; Day 0 is never written and reads back as 0.
  /// </summary>
  public sealed class CTS_DoNoviceSign_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_DoNoviceSign_MSG> _parser = new pb::MessageParser<CTS_DoNoviceSign_MSG>(() => new CTS_DoNoviceSign_MSG());

    public static pb::MessageParser<CTS_DoNoviceSign_MSG> Parser { get { return _parser; } }

    public const int DayFieldNumber = 1;
    private int day_;
    public int Day {
      get { return day_; }
      set {
        day_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Day 7 writes bytes 08 07.
      if (Day != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Day);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Day != 0) {
        // Example: Day 30 gives 1 + 1 = 2 bytes; Day 200 gives 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Day);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Decoding a tag-8 record replaces Day; other tags are skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Day = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two-field message: a bool Ad on field 1 (tag 8) and an int32 NotNull on field 2 (tag 16).
  /// </summary>
  public sealed class CTS_Lottery_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Lottery_MSG> _parser = new pb::MessageParser<CTS_Lottery_MSG>(() => new CTS_Lottery_MSG());

    public static pb::MessageParser<CTS_Lottery_MSG> Parser { get { return _parser; } }

    public const int AdFieldNumber = 1;
    /// <summary>
    /// False is the default and is not written, so only true ever reaches the wire.
    /// </summary>
    private bool ad_;
    public bool Ad {
      get { return ad_; }
      set {
        ad_ = value;
      }
    }

    public const int NotNullFieldNumber = 2;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Writes 08 01 for true; nothing is written for false.
      if (Ad != false) {
        output.WriteRawTag(8);
        output.WriteBool(Ad);
      }
      if (NotNull != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Ad != false) {
        // A bool is one varint byte, 0 or 1, so a true value costs the tag byte plus 1. Example:
        // Ad true and NotNull 5 encode as 08 01 10 05, size 4.
        size += 1 + 1;
      }
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// Fields may arrive in any order; each case matches one tag and overwrites its property.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // ReadBool treats any nonzero varint as true.
            Ad = input.ReadBool();
            break;
          }
          case 16: {
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Single-int32 message on field 1, tag 8, with the same zero-omitting behaviour as the other
  /// NotNull messages.
  /// </summary>
  public sealed class CTS_NoviceSign_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_NoviceSign_MSG> _parser = new pb::MessageParser<CTS_NoviceSign_MSG>(() => new CTS_NoviceSign_MSG());

    public static pb::MessageParser<CTS_NoviceSign_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Nothing is written when NotNull is 0.
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // One tag byte plus ComputeInt32Size, which ranges from 1 to 5 for non-negative values and
        // is 10 for negatives.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The last tag-8 record sets NotNull; other tags are skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  /// <summary>
  /// Single-int32 message on field 1, tag 8.
  /// </summary>
  public sealed class CTS_TurntableReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_TurntableReward_MSG> _parser = new pb::MessageParser<CTS_TurntableReward_MSG>(() => new CTS_TurntableReward_MSG());

    public static pb::MessageParser<CTS_TurntableReward_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Zero yields an empty body, and a decoder then sees NotNull as 0.
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // Example: NotNull 1000 needs two varint bytes, giving 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Stops when ReadTag returns 0; unmatched tags are skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  /// <summary>
  /// Single-int32 message on field 1, tag 8.
  /// </summary>
  public sealed class CTS_Turntable_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Turntable_MSG> _parser = new pb::MessageParser<CTS_Turntable_MSG>(() => new CTS_Turntable_MSG());

    public static pb::MessageParser<CTS_Turntable_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Writes the tag and the value only for nonzero NotNull.
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // Kept equal to the bytes WriteTo emits so that any length prefix built from it is
        // correct.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Each tag-8 record overwrites NotNull.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  /// <summary>
  /// Two-field message: bool IsDouble on field 1 (tag 8) and int32 NotNull on field 2 (tag 16).
  /// </summary>
  public sealed class CTS_WeekLeiJiSign_Get_Award_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_WeekLeiJiSign_Get_Award_MSG> _parser = new pb::MessageParser<CTS_WeekLeiJiSign_Get_Award_MSG>(() => new CTS_WeekLeiJiSign_Get_Award_MSG());

    public static pb::MessageParser<CTS_WeekLeiJiSign_Get_Award_MSG> Parser { get { return _parser; } }

    public const int IsDoubleFieldNumber = 1;
    private bool isDouble_;
    public bool IsDouble {
      get { return isDouble_; }
      set {
        isDouble_ = value;
      }
    }

    public const int NotNullFieldNumber = 2;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // IsDouble true writes 08 01; false is left out.
      if (IsDouble != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsDouble);
      }
      if (NotNull != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (IsDouble != false) {
        // A true bool costs exactly two bytes, tag plus one value byte.
        size += 1 + 1;
      }
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// Reads both fields in any order; the last occurrence of each tag wins.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Nonzero varints decode as true.
            IsDouble = input.ReadBool();
            break;
          }
          case 16: {
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Single-int32 message whose field 1 is named NoUse; encoding matches the NotNull messages.
  /// </summary>
  public sealed class CTS_WeekLeiJiSign_Get_Info_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_WeekLeiJiSign_Get_Info_MSG> _parser = new pb::MessageParser<CTS_WeekLeiJiSign_Get_Info_MSG>(() => new CTS_WeekLeiJiSign_Get_Info_MSG());

    public static pb::MessageParser<CTS_WeekLeiJiSign_Get_Info_MSG> Parser { get { return _parser; } }

    public const int NoUseFieldNumber = 1;
    private int noUse_;
    public int NoUse {
      get { return noUse_; }
      set {
        noUse_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Omitted when zero, so the default instance encodes to nothing.
      if (NoUse != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NoUse);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NoUse != 0) {
        // Example: NoUse 2 gives 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NoUse);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Tag-8 records set NoUse; everything else is skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            NoUse = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reward entry with a repeated string list on field 1 and an int32 Straight on field 2;
  /// STC_CrownV2_MSG sends a list of these.
  /// </summary>
  public sealed class CrownV2Reward : pb::IMessage {
    private static readonly pb::MessageParser<CrownV2Reward> _parser = new pb::MessageParser<CrownV2Reward>(() => new CrownV2Reward());

    public static pb::MessageParser<CrownV2Reward> Parser { get { return _parser; } }

    public const int ItemIdFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2: field 1 with the length-delimited wire type, used for every
    /// string element.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_itemId_codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// Readonly and exposed only through a getter, so callers change the contents but never replace
    /// the list; it starts empty.
    /// </summary>
    private readonly pbc::RepeatedField<string> itemId_ = new pbc::RepeatedField<string>();
    public pbc::RepeatedField<string> ItemId {
      get { return itemId_; }
    }

    public const int StraightFieldNumber = 2;
    private int straight_;
    public int Straight {
      get { return straight_; }
      set {
        straight_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Writes one tag-10 record per element, in list order, each as a length prefix plus UTF-8
      // bytes. Unlike a singular string, an empty string element is still written, and an empty
      // list writes nothing.
      itemId_.WriteTo(output, _repeated_itemId_codec);
      if (Straight != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Straight);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Example: ItemId {"ab", "c"} costs (1+1+2) + (1+1+1) = 7, and Straight 3 adds 1 + 1, for 9
      // in total.
      size += itemId_.CalculateSize(_repeated_itemId_codec);
      if (Straight != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Straight);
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
            // Appends the decoded string and never clears the list first, so merging two inputs
            // concatenates their items.
            itemId_.AddEntriesFrom(input, _repeated_itemId_codec);
            break;
          }
          case 16: {
            Straight = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Entry with a bool CanSign, an int32 Day, a repeated RewardInfo list and a bool Signed, on
  /// fields 1 to 4; STC_NoviceSign_MSG sends a list of these.
  /// </summary>
  public sealed class NoviceSignInfo : pb::IMessage {
    private static readonly pb::MessageParser<NoviceSignInfo> _parser = new pb::MessageParser<NoviceSignInfo>(() => new NoviceSignInfo());

    public static pb::MessageParser<NoviceSignInfo> Parser { get { return _parser; } }

    public const int CanSignFieldNumber = 1;
    private bool canSign_;
    public bool CanSign {
      get { return canSign_; }
      set {
        canSign_ = value;
      }
    }

    public const int DayFieldNumber = 2;
    private int day_;
    public int Day {
      get { return day_; }
      set {
        day_ = value;
      }
    }

    public const int RewardFieldNumber = 3;
    /// <summary>
    /// Tag 26 is (3 &lt;&lt; 3) | 2. Each RewardInfo becomes its own length-delimited record,
    /// parsed back through RewardInfo.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PFeatures.RewardInfo> _repeated_reward_codec
        = pb::FieldCodec.ForMessage(26, global::PFeatures.RewardInfo.Parser);
    /// <summary>
    /// Never null and never replaced; callers add or remove RewardInfo elements in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::PFeatures.RewardInfo> reward_ = new pbc::RepeatedField<global::PFeatures.RewardInfo>();
    public pbc::RepeatedField<global::PFeatures.RewardInfo> Reward {
      get { return reward_; }
    }

    public const int SignedFieldNumber = 4;
    private bool signed_;
    public bool Signed {
      get { return signed_; }
      set {
        signed_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (CanSign != false) {
        output.WriteRawTag(8);
        output.WriteBool(CanSign);
      }
      if (Day != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Day);
      }
      // The list is written between Day and Signed so output stays in field-number order. Decoding
      // does not rely on this order, since MergeFrom dispatches by tag.
      reward_.WriteTo(output, _repeated_reward_codec);
      if (Signed != false) {
        output.WriteRawTag(32);
        output.WriteBool(Signed);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (CanSign != false) {
        size += 1 + 1;
      }
      if (Day != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Day);
      }
      // Each element adds a tag byte, a length varint and its own CalculateSize. Example: CanSign
      // true, Day 3 and one RewardInfo of size 4 give 2 + 2 + (1+1+4) = 10.
      size += reward_.CalculateSize(_repeated_reward_codec);
      if (Signed != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Singular fields are overwritten, while each tag-26 record adds one more RewardInfo.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            CanSign = input.ReadBool();
            break;
          }
          case 16: {
            Day = input.ReadInt32();
            break;
          }
          case 26: {
            // Each record is decoded into a fresh RewardInfo from its parser and appended.
            reward_.AddEntriesFrom(input, _repeated_reward_codec);
            break;
          }
          case 32: {
            Signed = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Pair of int32 values, RewardId on field 1 and RewardNum on field 2; NoviceSignInfo holds a
  /// list of these.
  /// </summary>
  public sealed class RewardInfo : pb::IMessage {
    private static readonly pb::MessageParser<RewardInfo> _parser = new pb::MessageParser<RewardInfo>(() => new RewardInfo());

    public static pb::MessageParser<RewardInfo> Parser { get { return _parser; } }

    public const int RewardIdFieldNumber = 1;
    private int rewardId_;
    public int RewardId {
      get { return rewardId_; }
      set {
        rewardId_ = value;
      }
    }

    public const int RewardNumFieldNumber = 2;
    private int rewardNum_;
    public int RewardNum {
      get { return rewardNum_; }
      set {
        rewardNum_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Either value may be left out when zero; an instance with both zero encodes to nothing.
      if (RewardId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(RewardId);
      }
      if (RewardNum != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(RewardNum);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (RewardId != 0) {
        // Example: RewardId 7 and RewardNum 2 encode as 08 07 10 02, size 4.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardId);
      }
      if (RewardNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardNum);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Each tag overwrites its field; other tags are skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            RewardId = input.ReadInt32();
            break;
          }
          case 16: {
            RewardNum = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply holding only a repeated BuffActivityInfo list on field 1, tag 10.
  /// </summary>
  public sealed class STC_BuffActivity_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_BuffActivity_MSG> _parser = new pb::MessageParser<STC_BuffActivity_MSG>(() => new STC_BuffActivity_MSG());

    public static pb::MessageParser<STC_BuffActivity_MSG> Parser { get { return _parser; } }

    public const int InfoFieldNumber = 1;
    /// <summary>
    /// Elements are length-delimited and built through BuffActivityInfo.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PFeatures.BuffActivityInfo> _repeated_info_codec
        = pb::FieldCodec.ForMessage(10, global::PFeatures.BuffActivityInfo.Parser);
    private readonly pbc::RepeatedField<global::PFeatures.BuffActivityInfo> info_ = new pbc::RepeatedField<global::PFeatures.BuffActivityInfo>();
    public pbc::RepeatedField<global::PFeatures.BuffActivityInfo> Info {
      get { return info_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so a reply with no entries encodes as zero bytes.
      info_.WriteTo(output, _repeated_info_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // Example: one entry whose own size is 5 contributes 1 tag byte + 1 length byte + 5 = 7.
      size += info_.CalculateSize(_repeated_info_codec);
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
            // Appends one BuffActivityInfo per tag-10 record; earlier entries stay in the list.
            info_.AddEntriesFrom(input, _repeated_info_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply on fields 1 to 6: an int64 EndTime, int32 HighLevel, LowLevel and Result, a repeated
  /// CrownV2Reward list and an int64 StartTime.
  /// </summary>
  public sealed class STC_CrownV2_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_CrownV2_MSG> _parser = new pb::MessageParser<STC_CrownV2_MSG>(() => new STC_CrownV2_MSG());

    public static pb::MessageParser<STC_CrownV2_MSG> Parser { get { return _parser; } }

    public const int EndTimeFieldNumber = 1;
    private long endTime_;
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int HighLevelFieldNumber = 2;
    private int highLevel_;
    public int HighLevel {
      get { return highLevel_; }
      set {
        highLevel_ = value;
      }
    }

    public const int LowLevelFieldNumber = 3;
    private int lowLevel_;
    public int LowLevel {
      get { return lowLevel_; }
      set {
        lowLevel_ = value;
      }
    }

    public const int ResultFieldNumber = 4;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public const int RewardFieldNumber = 5;
    /// <summary>
    /// Tag 42 is (5 &lt;&lt; 3) | 2, field 5 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::PFeatures.CrownV2Reward> _repeated_reward_codec
        = pb::FieldCodec.ForMessage(42, global::PFeatures.CrownV2Reward.Parser);
    private readonly pbc::RepeatedField<global::PFeatures.CrownV2Reward> reward_ = new pbc::RepeatedField<global::PFeatures.CrownV2Reward>();
    public pbc::RepeatedField<global::PFeatures.CrownV2Reward> Reward {
      get { return reward_; }
    }

    public const int StartTimeFieldNumber = 6;
    private long startTime_;
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (EndTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(EndTime);
      }
      if (HighLevel != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(HighLevel);
      }
      if (LowLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(LowLevel);
      }
      if (Result != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Result);
      }
      // The reward list is written between Result and StartTime to keep field-number order; it
      // writes nothing when empty.
      reward_.WriteTo(output, _repeated_reward_codec);
      if (StartTime != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(StartTime);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (HighLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HighLevel);
      }
      if (LowLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LowLevel);
      }
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
      }
      // Example: Result 1 and one CrownV2Reward of size 9 give (1+1) + (1+1+9) = 13.
      size += reward_.CalculateSize(_repeated_reward_codec);
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      return size;
    }

    /// <summary>
    /// The same tag values used in WriteTo select each case here; keep both in step when adding a
    /// field.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            EndTime = input.ReadInt64();
            break;
          }
          case 16: {
            HighLevel = input.ReadInt32();
            break;
          }
          case 24: {
            LowLevel = input.ReadInt32();
            break;
          }
          case 32: {
            Result = input.ReadInt32();
            break;
          }
          case 42: {
            // Appends each decoded CrownV2Reward, so two merged inputs yield the union of their
            // lists.
            reward_.AddEntriesFrom(input, _repeated_reward_codec);
            break;
          }
          case 48: {
            // Tag 48 is field 6, varint.
            StartTime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with int64 EndTime and StartTime, int32 HighLevel, LowLevel and Result, and two repeated
  /// int32 lists, Step and Straight, on fields 6 and 7.
  /// </summary>
  public sealed class STC_Crown_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Crown_MSG> _parser = new pb::MessageParser<STC_Crown_MSG>(() => new STC_Crown_MSG());

    public static pb::MessageParser<STC_Crown_MSG> Parser { get { return _parser; } }

    public const int EndTimeFieldNumber = 1;
    private long endTime_;
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int HighLevelFieldNumber = 2;
    private int highLevel_;
    public int HighLevel {
      get { return highLevel_; }
      set {
        highLevel_ = value;
      }
    }

    public const int LowLevelFieldNumber = 3;
    private int lowLevel_;
    public int LowLevel {
      get { return lowLevel_; }
      set {
        lowLevel_ = value;
      }
    }

    public const int ResultFieldNumber = 4;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public const int StartTimeFieldNumber = 5;
    private long startTime_;
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    public const int StepFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 with the length-delimited wire type, so WriteTo packs all Step values
    /// after one tag and length prefix instead of tagging each value.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_step_codec
        = pb::FieldCodec.ForInt32(50);
    private readonly pbc::RepeatedField<int> step_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> Step {
      get { return step_; }
    }

    public const int StraightFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7 length-delimited, packing Straight the same way as Step.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_straight_codec
        = pb::FieldCodec.ForInt32(58);
    private readonly pbc::RepeatedField<int> straight_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> Straight {
      get { return straight_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (EndTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(EndTime);
      }
      if (HighLevel != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(HighLevel);
      }
      if (LowLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(LowLevel);
      }
      if (Result != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Result);
      }
      if (StartTime != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(StartTime);
      }
      // Empty lists write nothing. Example: Step {1, 2, 300} writes tag 50, length 4, then varints
      // of 1, 1 and 2 bytes: 6 bytes in total.
      step_.WriteTo(output, _repeated_step_codec);
      straight_.WriteTo(output, _repeated_straight_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (HighLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HighLevel);
      }
      if (LowLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LowLevel);
      }
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
      }
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      // The RepeatedField size for a packed list covers the tag, the length varint and every
      // value's varint, matching what WriteTo emits.
      size += step_.CalculateSize(_repeated_step_codec);
      size += straight_.CalculateSize(_repeated_straight_codec);
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            EndTime = input.ReadInt64();
            break;
          }
          case 16: {
            HighLevel = input.ReadInt32();
            break;
          }
          case 24: {
            LowLevel = input.ReadInt32();
            break;
          }
          case 32: {
            Result = input.ReadInt32();
            break;
          }
          case 40: {
            StartTime = input.ReadInt64();
            break;
          }
          // Accepts both encodings of field 6: tag 50 for a packed run and tag 48 for a single
          // unpacked varint, as the wire format lets writers use either. AddEntriesFrom appends in
          // both cases.
          case 50:
          case 48: {
            step_.AddEntriesFrom(input, _repeated_step_codec);
            break;
          }
          // Same two encodings for field 7: 58 packed, 56 unpacked.
          case 58:
          case 56: {
            straight_.AddEntriesFrom(input, _repeated_straight_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with a repeated PDef.DItem list on field 1 (tag 10) and an int32 Result on field 2 (tag
  /// 16).
  /// </summary>
  public sealed class STC_DoNoviceSign_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_DoNoviceSign_MSG> _parser = new pb::MessageParser<STC_DoNoviceSign_MSG>(() => new STC_DoNoviceSign_MSG());

    public static pb::MessageParser<STC_DoNoviceSign_MSG> Parser { get { return _parser; } }

    public const int AwardItemsFieldNumber = 1;
    /// <summary>
    /// Elements are length-delimited records parsed through PDef.DItem.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_awardItems_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> awardItems_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> AwardItems {
      get { return awardItems_; }
    }

    public const int ResultFieldNumber = 2;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Items are written first, then Result if it is nonzero.
      awardItems_.WriteTo(output, _repeated_awardItems_codec);
      if (Result != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Result);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Each item costs its tag byte, its length varint and its own encoded size.
      size += awardItems_.CalculateSize(_repeated_awardItems_codec);
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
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
            // Appends each decoded item without clearing the list.
            awardItems_.AddEntriesFrom(input, _repeated_awardItems_codec);
            break;
          }
          case 16: {
            Result = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with a singular PDef.DItem on field 1 and int64 and int32 counters and times on fields 2
  /// to 7.
  /// </summary>
  public sealed class STC_Lottery_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Lottery_MSG> _parser = new pb::MessageParser<STC_Lottery_MSG>(() => new STC_Lottery_MSG());

    public static pb::MessageParser<STC_Lottery_MSG> Parser { get { return _parser; } }

    public const int AwardItemFieldNumber = 1;
    /// <summary>
    /// Null until set or read. Null means absent and WriteTo skips it, while a non-null instance is
    /// written even if all its fields are default.
    /// </summary>
    private global::PDef.DItem awardItem_;
    public global::PDef.DItem AwardItem {
      get { return awardItem_; }
      set {
        // No null check here; assigning null removes the field from later output.
        awardItem_ = value;
      }
    }

    public const int CoolTimeFieldNumber = 2;
    private long coolTime_;
    public long CoolTime {
      get { return coolTime_; }
      set {
        coolTime_ = value;
      }
    }

    public const int NumFieldNumber = 3;
    private int num_;
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    public const int RemainingCountFieldNumber = 4;
    private int remainingCount_;
    public int RemainingCount {
      get { return remainingCount_; }
      set {
        remainingCount_ = value;
      }
    }

    public const int ResetTimeFieldNumber = 5;
    private long resetTime_;
    public long ResetTime {
      get { return resetTime_; }
      set {
        resetTime_ = value;
      }
    }

    public const int ResultFieldNumber = 6;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public const int TurntablePositionFieldNumber = 7;
    private int turntablePosition_;
    public int TurntablePosition {
      get { return turntablePosition_; }
      set {
        turntablePosition_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Checks the reference, not the contents, so a present but empty item is still sent as tag
      // 10 with length 0.
      if (awardItem_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(AwardItem);
      }
      if (CoolTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(CoolTime);
      }
      if (Num != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Num);
      }
      if (RemainingCount != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(RemainingCount);
      }
      if (ResetTime != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(ResetTime);
      }
      if (Result != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Result);
      }
      if (TurntablePosition != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(TurntablePosition);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (awardItem_ != null) {
        // ComputeMessageSize counts the length prefix plus the nested size; a DItem whose
        // CalculateSize is 0 therefore costs 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwardItem);
      }
      if (CoolTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CoolTime);
      }
      if (Num != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (RemainingCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RemainingCount);
      }
      if (ResetTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ResetTime);
      }
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
      }
      if (TurntablePosition != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TurntablePosition);
      }
      return size;
    }

    /// <summary>
    /// Singular scalars are overwritten, but the nested item is merged, as explained at its case.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Creates the nested instance only on first sight. A later tag-10 record merges into
            // the same object rather than replacing it, so its fields combine with the earlier
            // ones.
            if (awardItem_ == null) {
              awardItem_ = new global::PDef.DItem();
            }
            // Reads the length prefix, limits the stream to that many bytes and merges them into
            // awardItem_.
            input.ReadMessage(awardItem_);
            break;
          }
          case 16: {
            CoolTime = input.ReadInt64();
            break;
          }
          case 24: {
            Num = input.ReadInt32();
            break;
          }
          case 32: {
            RemainingCount = input.ReadInt32();
            break;
          }
          case 40: {
            ResetTime = input.ReadInt64();
            break;
          }
          case 48: {
            Result = input.ReadInt32();
            break;
          }
          case 56: {
            // Tag 56 is field 7, varint.
            TurntablePosition = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with an int64 ExpireTime, a repeated NoviceSignInfo list on field 2, an int64 ResetTime
  /// and an int32 Result.
  /// </summary>
  public sealed class STC_NoviceSign_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_NoviceSign_MSG> _parser = new pb::MessageParser<STC_NoviceSign_MSG>(() => new STC_NoviceSign_MSG());

    public static pb::MessageParser<STC_NoviceSign_MSG> Parser { get { return _parser; } }

    public const int ExpireTimeFieldNumber = 1;
    private long expireTime_;
    public long ExpireTime {
      get { return expireTime_; }
      set {
        expireTime_ = value;
      }
    }

    public const int NoviceSignInfoFieldNumber = 2;
    /// <summary>
    /// Tag 18 is (2 &lt;&lt; 3) | 2, field 2 length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::PFeatures.NoviceSignInfo> _repeated_noviceSignInfo_codec
        = pb::FieldCodec.ForMessage(18, global::PFeatures.NoviceSignInfo.Parser);
    private readonly pbc::RepeatedField<global::PFeatures.NoviceSignInfo> noviceSignInfo_ = new pbc::RepeatedField<global::PFeatures.NoviceSignInfo>();
    public pbc::RepeatedField<global::PFeatures.NoviceSignInfo> NoviceSignInfo {
      get { return noviceSignInfo_; }
    }

    public const int ResetTimeFieldNumber = 3;
    private long resetTime_;
    public long ResetTime {
      get { return resetTime_; }
      set {
        resetTime_ = value;
      }
    }

    public const int ResultFieldNumber = 4;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ExpireTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(ExpireTime);
      }
      // Written between ExpireTime and ResetTime to keep field-number order. Each NoviceSignInfo's
      // nested RewardInfo list is written inside its own length-delimited record.
      noviceSignInfo_.WriteTo(output, _repeated_noviceSignInfo_codec);
      if (ResetTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(ResetTime);
      }
      if (Result != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Result);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ExpireTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpireTime);
      }
      // Example: two NoviceSignInfo entries of sizes 4 and 10 contribute (1+1+4) + (1+1+10) = 18.
      size += noviceSignInfo_.CalculateSize(_repeated_noviceSignInfo_codec);
      if (ResetTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ResetTime);
      }
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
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
          case 8: {
            ExpireTime = input.ReadInt64();
            break;
          }
          case 18: {
            // Appends one NoviceSignInfo per record, decoded through its parser into a fresh
            // instance.
            noviceSignInfo_.AddEntriesFrom(input, _repeated_noviceSignInfo_codec);
            break;
          }
          case 24: {
            ResetTime = input.ReadInt64();
            break;
          }
          case 32: {
            Result = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with a repeated PDef.DItem list on field 1 (tag 10) and an int32 Result on field 2 (tag
  /// 16).
  /// </summary>
  public sealed class STC_TurntableReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_TurntableReward_MSG> _parser = new pb::MessageParser<STC_TurntableReward_MSG>(() => new STC_TurntableReward_MSG());

    public static pb::MessageParser<STC_TurntableReward_MSG> Parser { get { return _parser; } }

    public const int AwardItemFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_awardItem_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> awardItem_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> AwardItem {
      get { return awardItem_; }
    }

    public const int ResultFieldNumber = 2;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Each item is written as its own tag-10 record; an empty list writes nothing.
      awardItem_.WriteTo(output, _repeated_awardItem_codec);
      if (Result != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Result);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Must count exactly what WriteTo writes: the per-item tag and length bytes plus Result when
      // nonzero.
      size += awardItem_.CalculateSize(_repeated_awardItem_codec);
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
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
            // Adds items in the order they arrive on the wire.
            awardItem_.AddEntriesFrom(input, _repeated_awardItem_codec);
            break;
          }
          case 16: {
            Result = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with an int64 CoolTime, a repeated TurntableInfo list on field 2 (tag 18), and Num,
  /// RemainingCount and ResetTime on fields 3 to 5.
  /// </summary>
  public sealed class STC_Turntable_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Turntable_MSG> _parser = new pb::MessageParser<STC_Turntable_MSG>(() => new STC_Turntable_MSG());

    public static pb::MessageParser<STC_Turntable_MSG> Parser { get { return _parser; } }

    public const int CoolTimeFieldNumber = 1;
    private long coolTime_;
    public long CoolTime {
      get { return coolTime_; }
      set {
        coolTime_ = value;
      }
    }

    public const int InfoFieldNumber = 2;
    /// <summary>
    /// Elements are length-delimited TurntableInfo records built by TurntableInfo.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PFeatures.TurntableInfo> _repeated_info_codec
        = pb::FieldCodec.ForMessage(18, global::PFeatures.TurntableInfo.Parser);
    private readonly pbc::RepeatedField<global::PFeatures.TurntableInfo> info_ = new pbc::RepeatedField<global::PFeatures.TurntableInfo>();
    public pbc::RepeatedField<global::PFeatures.TurntableInfo> Info {
      get { return info_; }
    }

    public const int NumFieldNumber = 3;
    private int num_;
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    public const int RemainingCountFieldNumber = 4;
    private int remainingCount_;
    public int RemainingCount {
      get { return remainingCount_; }
      set {
        remainingCount_ = value;
      }
    }

    public const int ResetTimeFieldNumber = 5;
    private long resetTime_;
    public long ResetTime {
      get { return resetTime_; }
      set {
        resetTime_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (CoolTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(CoolTime);
      }
      // The list is written in place between CoolTime and Num, keeping field-number order.
      info_.WriteTo(output, _repeated_info_codec);
      if (Num != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Num);
      }
      if (RemainingCount != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(RemainingCount);
      }
      if (ResetTime != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(ResetTime);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (CoolTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CoolTime);
      }
      // Each TurntableInfo adds a tag byte, a length varint and its own size, which depends on the
      // UTF-8 length of its three strings.
      size += info_.CalculateSize(_repeated_info_codec);
      if (Num != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (RemainingCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RemainingCount);
      }
      if (ResetTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ResetTime);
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
          case 8: {
            CoolTime = input.ReadInt64();
            break;
          }
          case 18: {
            // Appends each decoded TurntableInfo to the existing list.
            info_.AddEntriesFrom(input, _repeated_info_codec);
            break;
          }
          case 24: {
            Num = input.ReadInt32();
            break;
          }
          case 32: {
            RemainingCount = input.ReadInt32();
            break;
          }
          case 40: {
            ResetTime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with a repeated PDef.DItem list named Award on field 1 and an int32 ErrorCode on field
  /// 2.
  /// </summary>
  public sealed class STC_WeekLeiJiSign_Get_Award_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_WeekLeiJiSign_Get_Award_MSG> _parser = new pb::MessageParser<STC_WeekLeiJiSign_Get_Award_MSG>(() => new STC_WeekLeiJiSign_Get_Award_MSG());

    public static pb::MessageParser<STC_WeekLeiJiSign_Get_Award_MSG> Parser { get { return _parser; } }

    public const int AwardFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_award_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> award_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Award {
      get { return award_; }
    }

    public const int ErrorCodeFieldNumber = 2;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Awards come first; ErrorCode follows only when nonzero, so a zero code is
      // indistinguishable from an absent one.
      award_.WriteTo(output, _repeated_award_codec);
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Example: no awards and ErrorCode 3 gives 1 + 1 = 2.
      size += award_.CalculateSize(_repeated_award_codec);
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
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
            // Each tag-10 record appends one DItem.
            award_.AddEntriesFrom(input, _repeated_award_codec);
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply with an int32 ErrorCode, an int64 LastGetAwardTime and an int32 NextAwardIndex on fields
  /// 1 to 3, all varints.
  /// </summary>
  public sealed class STC_WeekLeiJiSign_Get_Info_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_WeekLeiJiSign_Get_Info_MSG> _parser = new pb::MessageParser<STC_WeekLeiJiSign_Get_Info_MSG>(() => new STC_WeekLeiJiSign_Get_Info_MSG());

    public static pb::MessageParser<STC_WeekLeiJiSign_Get_Info_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int LastGetAwardTimeFieldNumber = 2;
    private long lastGetAwardTime_;
    public long LastGetAwardTime {
      get { return lastGetAwardTime_; }
      set {
        lastGetAwardTime_ = value;
      }
    }

    public const int NextAwardIndexFieldNumber = 3;
    private int nextAwardIndex_;
    public int NextAwardIndex {
      get { return nextAwardIndex_; }
      set {
        nextAwardIndex_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Each field is written only when nonzero; an all-zero reply encodes to nothing.
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (LastGetAwardTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(LastGetAwardTime);
      }
      if (NextAwardIndex != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(NextAwardIndex);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (LastGetAwardTime != 0L) {
        // Example: a LastGetAwardTime of 1,000,000 costs 1 + 3 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastGetAwardTime);
      }
      if (NextAwardIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NextAwardIndex);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Later occurrences of a tag overwrite earlier ones; unknown tags are skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 16: {
            LastGetAwardTime = input.ReadInt64();
            break;
          }
          case 24: {
            NextAwardIndex = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Turntable entry with three strings on fields 1 to 3 (tags 10, 18, 26) and two int32 values on
  /// fields 4 and 5.
  /// </summary>
  public sealed class TurntableInfo : pb::IMessage {
    private static readonly pb::MessageParser<TurntableInfo> _parser = new pb::MessageParser<TurntableInfo>(() => new TurntableInfo());

    public static pb::MessageParser<TurntableInfo> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null, so WriteTo and CalculateSize can read Length
    /// without a null check.
    /// </summary>
    private string id_ = "";
    public string Id {
      get { return id_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, keeping every string field non-null.
        // MergeFrom's ReadString result goes through this same setter.
        id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ItemIdFieldNumber = 2;
    private string itemId_ = "";
    public string ItemId {
      get { return itemId_; }
      set {
        itemId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ItemNameFieldNumber = 3;
    private string itemName_ = "";
    public string ItemName {
      get { return itemName_; }
      set {
        itemName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ItemNumFieldNumber = 4;
    private int itemNum_;
    public int ItemNum {
      get { return itemNum_; }
      set {
        itemNum_ = value;
      }
    }

    public const int TurntablePositionFieldNumber = 5;
    private int turntablePosition_;
    public int TurntablePosition {
      get { return turntablePosition_; }
      set {
        turntablePosition_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // An empty string is the default and is omitted.
      if (Id.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Id);
      }
      if (ItemId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ItemId);
      }
      if (ItemName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ItemName);
      }
      if (ItemNum != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ItemNum);
      }
      if (TurntablePosition != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TurntablePosition);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Id.Length != 0) {
        // ComputeStringSize counts the length prefix plus UTF-8 bytes, not characters. Example: Id
        // "abc" costs 1 + (1+3) = 5, and ItemName "é" costs 1 + (1+2) = 4.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
      }
      if (ItemId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemId);
      }
      if (ItemName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemName);
      }
      if (ItemNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemNum);
      }
      if (TurntablePosition != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TurntablePosition);
      }
      return size;
    }

    /// <summary>
    /// Each string case assigns through its property, so the non-null rule holds for decoded values
    /// as well.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // ReadString reads a length-prefixed UTF-8 string; a later tag-10 record replaces the
            // earlier one.
            Id = input.ReadString();
            break;
          }
          case 18: {
            ItemId = input.ReadString();
            break;
          }
          case 26: {
            ItemName = input.ReadString();
            break;
          }
          case 32: {
            ItemNum = input.ReadInt32();
            break;
          }
          case 40: {
            TurntablePosition = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
