/*
 * Defines wire messages with int32, int64, enum, nested-message and repeated fields, each encoded
 * in the protocol buffers binary format through Google.Protobuf. Each class has a static parser
 * that creates an empty instance and fills it through MergeFrom, a WriteTo that emits non-default
 * fields in ascending field order, and a CalculateSize that must count exactly those bytes.
 * DAdData is nested inside STC_Ad_Reward_MSG and STC_Ad_UI_MSG, DAdReward sits in DAdData's list,
 * and SharedData sits in STC_Shared_Data_MSG's list. Decoding keeps the last value of each scalar
 * and appends every element of a repeated field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace POthers {

  #region Enums
  public enum EActivityId {
    ADHUB = 15,
  }

  #endregion

  #region Messages
  /// <summary>
  /// Two int32 fields, ItemId as field 1 (tag 8) and Type as field 2 (tag 16). A field left at zero
  /// is not sent and decodes back as zero, so a receiver cannot tell zero apart from absent.
  /// </summary>
  public sealed class CTS_ADItemReward_MSG : pb::IMessage {
    /// <summary>
    /// Its factory hands each parse a fresh instance, so one parse's result does not carry over
    /// values from another parse.
    /// </summary>
    private static readonly pb::MessageParser<CTS_ADItemReward_MSG> _parser = new pb::MessageParser<CTS_ADItemReward_MSG>(() => new CTS_ADItemReward_MSG());

    public static pb::MessageParser<CTS_ADItemReward_MSG> Parser { get { return _parser; } }

    public const int ItemIdFieldNumber = 1;
    private int itemId_;
    public int ItemId {
      get { return itemId_; }
      set {
        itemId_ = value;
      }
    }

    public const int TypeFieldNumber = 2;
    private int type_;
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is (1 << 3) | 0 and tag 16 is (2 << 3) | 0, so both fields are varints. They are
      // written in ascending field order.
      if (ItemId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ItemId);
      }
      if (Type != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Type);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ItemId != 0) {
        // Example: ItemId 5 and Type 2 give (1 + 1) + (1 + 1) = 4 bytes. ItemId 200 needs a 2-byte
        // varint, which makes 5.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemId);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the input. A tag that appears twice overwrites
      // the earlier value, and unrecognised tags are skipped and not kept, so re-encoding drops
      // them.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ItemId = input.ReadInt32();
            break;
          }
          case 16: {
            Type = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries a single int32 NotNull as field 1. With NotNull at 0, WriteTo emits nothing and
  /// CalculateSize returns 0, so only a nonzero value gives the message a body.
  /// </summary>
  public sealed class CTS_AD_GOLD_REWARD_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_AD_GOLD_REWARD_MSG> _parser = new pb::MessageParser<CTS_AD_GOLD_REWARD_MSG>(() => new CTS_AD_GOLD_REWARD_MSG());

    public static pb::MessageParser<CTS_AD_GOLD_REWARD_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // NotNull 1 encodes as the two bytes 0x08 0x01, so this returns 2. A negative value is
        // sign-extended to a 10-byte varint, so the result is 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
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
            // A zero sent on the wire is accepted and stored like any other value; only the writer
            // leaves zeros out.
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same layout and tag as CTS_AD_GOLD_REWARD_MSG, so the two encode to identical bytes.
  /// Nothing in the body tells them apart.
  /// </summary>
  public sealed class CTS_AD_GOLD_UI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_AD_GOLD_UI_MSG> _parser = new pb::MessageParser<CTS_AD_GOLD_UI_MSG>(() => new CTS_AD_GOLD_UI_MSG());

    public static pb::MessageParser<CTS_AD_GOLD_UI_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // Example: NotNull 127 still fits in one varint byte, so this returns 2. NotNull 128 needs
        // two bytes and returns 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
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
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Another single-int32 message with NotNull as field 1 under tag 8. Its encoding matches the
  /// other NotNull messages in this namespace byte for byte.
  /// </summary>
  public sealed class CTS_AD_TILI_INFO_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_AD_TILI_INFO_MSG> _parser = new pb::MessageParser<CTS_AD_TILI_INFO_MSG>(() => new CTS_AD_TILI_INFO_MSG());

    public static pb::MessageParser<CTS_AD_TILI_INFO_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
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
            // Reading goes through the property setter, which stores the value without checks, so
            // any int32, negative ones included, is accepted.
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A single int32 NotNull as field 1. A default instance serialises to an empty byte sequence.
  /// </summary>
  public sealed class CTS_AdItemInfo_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_AdItemInfo_MSG> _parser = new pb::MessageParser<CTS_AdItemInfo_MSG>(() => new CTS_AdItemInfo_MSG());

    public static pb::MessageParser<CTS_AdItemInfo_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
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
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A single int32 Idx as field 1. Idx 0 is not sent, so a receiver cannot tell Idx 0 apart from
  /// an unset field.
  /// </summary>
  public sealed class CTS_Ad_Reward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Ad_Reward_MSG> _parser = new pb::MessageParser<CTS_Ad_Reward_MSG>(() => new CTS_Ad_Reward_MSG());

    public static pb::MessageParser<CTS_Ad_Reward_MSG> Parser { get { return _parser; } }

    public const int IdxFieldNumber = 1;
    private int idx_;
    public int Idx {
      get { return idx_; }
      set {
        idx_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Idx != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Idx);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Idx != 0) {
        // Idx 300 encodes as tag 8 plus the two varint bytes, so this returns 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Idx);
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
            Idx = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A single int32 NotNull as field 1 under tag 8, with the same wire form as the other NotNull
  /// messages.
  /// </summary>
  public sealed class CTS_Ad_UI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Ad_UI_MSG> _parser = new pb::MessageParser<CTS_Ad_UI_MSG>(() => new CTS_Ad_UI_MSG());

    public static pb::MessageParser<CTS_Ad_UI_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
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
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one EADType enum value as field 1. On the wire it is the enum's underlying integer as a
  /// varint.
  /// </summary>
  public sealed class CTS_LOOK_AD_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_LOOK_AD_MSG> _parser = new pb::MessageParser<CTS_LOOK_AD_MSG>(() => new CTS_LOOK_AD_MSG());

    public static pb::MessageParser<CTS_LOOK_AD_MSG> Parser { get { return _parser; } }

    public const int TypeFieldNumber = 1;
    private global::POthers.EADType type_ = 0;
    public global::POthers.EADType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // The comparison is against 0, so the EADType member numbered 0 is never written and decodes
      // back as the default.
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Type);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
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
            // Casts the read integer straight into the field without a range check. A number with
            // no named EADType member is kept as that raw value and re-sent unchanged by WriteTo.
            type_ = (global::POthers.EADType) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A single int32 NotNull as field 1. Its wire form cannot be told apart from the other NotNull
  /// messages without outside knowledge of the type.
  /// </summary>
  public sealed class CTS_Shared_Data_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Shared_Data_MSG> _parser = new pb::MessageParser<CTS_Shared_Data_MSG>(() => new CTS_Shared_Data_MSG());

    public static pb::MessageParser<CTS_Shared_Data_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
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
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A single int32 Type as field 1 under tag 8. Zero is omitted on write.
  /// </summary>
  public sealed class CTS_Shared_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Shared_MSG> _parser = new pb::MessageParser<CTS_Shared_MSG>(() => new CTS_Shared_MSG());

    public static pb::MessageParser<CTS_Shared_MSG> Parser { get { return _parser; } }

    public const int TypeFieldNumber = 1;
    private int type_;
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        // Type 3 gives 1 + 1 = 2 bytes, and Type -1 gives 1 + 10 = 11 bytes, because negative
        // int32 values are sign-extended.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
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
            Type = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Combines an int32 Flag (field 1) with a list of DAdReward records (field 2). It is embedded as
  /// the Data field of STC_Ad_Reward_MSG and STC_Ad_UI_MSG.
  /// </summary>
  public sealed class DAdData : pb::IMessage {
    private static readonly pb::MessageParser<DAdData> _parser = new pb::MessageParser<DAdData>(() => new DAdData());

    public static pb::MessageParser<DAdData> Parser { get { return _parser; } }

    public const int FlagFieldNumber = 1;
    private int flag_;
    public int Flag {
      get { return flag_; }
      set {
        flag_ = value;
      }
    }

    public const int RewardsFieldNumber = 2;
    /// <summary>
    /// Codec for field 2 with tag 18, which is (2 &lt;&lt; 3) | 2 and marks the field as
    /// length-delimited. Each element is written as its own tag, length and body.
    /// </summary>
    private static readonly pb::FieldCodec<global::POthers.DAdReward> _repeated_rewards_codec
        = pb::FieldCodec.ForMessage(18, global::POthers.DAdReward.Parser);
    /// <summary>
    /// The field is readonly and has no setter, so callers add to or clear this list in place. It
    /// starts empty, and an empty list writes no bytes.
    /// </summary>
    private readonly pbc::RepeatedField<global::POthers.DAdReward> rewards_ = new pbc::RepeatedField<global::POthers.DAdReward>();
    public pbc::RepeatedField<global::POthers.DAdReward> Rewards {
      get { return rewards_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Flag != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Flag);
      }
      rewards_.WriteTo(output, _repeated_rewards_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (Flag != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Flag);
      }
      // Counts the tag, length prefix and body of every element. Example: two elements with 3-byte
      // bodies cost 2 × (1 + 1 + 3) = 10.
      size += rewards_.CalculateSize(_repeated_rewards_codec);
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
            Flag = input.ReadInt32();
            break;
          }
          case 18: {
            // Appends one decoded element per occurrence of tag 18. Merging into a non-empty
            // instance keeps the old elements ahead of the new ones.
            rewards_.AddEntriesFrom(input, _repeated_rewards_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps one repeated list of PDef.KeyValue records as field 1 (tag 10) and has no scalar fields.
  /// An instance with an empty list encodes to zero bytes.
  /// </summary>
  public sealed class DAdReward : pb::IMessage {
    private static readonly pb::MessageParser<DAdReward> _parser = new pb::MessageParser<DAdReward>(() => new DAdReward());

    public static pb::MessageParser<DAdReward> Parser { get { return _parser; } }

    public const int RewardsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PDef.KeyValue> _repeated_rewards_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.KeyValue.Parser);
    private readonly pbc::RepeatedField<global::PDef.KeyValue> rewards_ = new pbc::RepeatedField<global::PDef.KeyValue>();
    public pbc::RepeatedField<global::PDef.KeyValue> Rewards {
      get { return rewards_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      rewards_.WriteTo(output, _repeated_rewards_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // This is the sum over elements of 1 tag byte, a varint length and the KeyValue body. With
      // no elements it is 0.
      size += rewards_.CalculateSize(_repeated_rewards_codec);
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
            // Each tag-10 occurrence yields one KeyValue parsed by KeyValue.Parser and appended in
            // wire order, so element order is preserved.
            rewards_.AddEntriesFrom(input, _repeated_rewards_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A record with an int64 Timestamp (field 1) and an int32 Type (field 2). It appears as the
  /// element type of STC_Shared_Data_MSG's list.
  /// </summary>
  public sealed class SharedData : pb::IMessage {
    private static readonly pb::MessageParser<SharedData> _parser = new pb::MessageParser<SharedData>(() => new SharedData());

    public static pb::MessageParser<SharedData> Parser { get { return _parser; } }

    public const int TimestampFieldNumber = 1;
    private long timestamp_;
    public long Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    public const int TypeFieldNumber = 2;
    private int type_;
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Timestamp is an int64 varint under tag 8. Example: 1,000,000 takes 3 varint bytes, so with
      // Type 1 the body is (1 + 3) + (1 + 1) = 6.
      if (Timestamp != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Timestamp);
      }
      if (Type != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Type);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Timestamp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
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
            // The assignment through the property stores the full 64-bit value, and a later tag 8
            // replaces it.
            Timestamp = input.ReadInt64();
            break;
          }
          case 16: {
            Type = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has two lists of PDef.KeyNumber, Bfs as field 1 and Mds as field 3, with an int32 ErrorCode as
  /// field 2 between them.
  /// </summary>
  public sealed class STC_ADItemReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ADItemReward_MSG> _parser = new pb::MessageParser<STC_ADItemReward_MSG>(() => new STC_ADItemReward_MSG());

    public static pb::MessageParser<STC_ADItemReward_MSG> Parser { get { return _parser; } }

    public const int BfsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PDef.KeyNumber> _repeated_bfs_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.KeyNumber.Parser);
    private readonly pbc::RepeatedField<global::PDef.KeyNumber> bfs_ = new pbc::RepeatedField<global::PDef.KeyNumber>();
    public pbc::RepeatedField<global::PDef.KeyNumber> Bfs {
      get { return bfs_; }
    }

    public const int ErrorCodeFieldNumber = 2;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MdsFieldNumber = 3;
    /// <summary>
    /// Tag 26 is (3 &lt;&lt; 3) | 2. Bfs and Mds share an element type, so only this tag decides
    /// which list an element lands in when decoding.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.KeyNumber> _repeated_mds_codec
        = pb::FieldCodec.ForMessage(26, global::PDef.KeyNumber.Parser);
    private readonly pbc::RepeatedField<global::PDef.KeyNumber> mds_ = new pbc::RepeatedField<global::PDef.KeyNumber>();
    public pbc::RepeatedField<global::PDef.KeyNumber> Mds {
      get { return mds_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Writes Bfs, ErrorCode and then Mds so the output follows field order 1, 2, 3. Empty lists
      // contribute nothing.
      bfs_.WriteTo(output, _repeated_bfs_codec);
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      mds_.WriteTo(output, _repeated_mds_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // Lists always add their encoded size, which is 0 when empty, while ErrorCode adds bytes
      // only when nonzero.
      size += bfs_.CalculateSize(_repeated_bfs_codec);
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += mds_.CalculateSize(_repeated_mds_codec);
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
            bfs_.AddEntriesFrom(input, _repeated_bfs_codec);
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 26: {
            // Elements under tag 26 go to Mds and those under tag 10 go to Bfs, even when the tags
            // are interleaved on the wire.
            mds_.AddEntriesFrom(input, _repeated_mds_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two int32 fields, AdNum (field 1) and ErrorCode (field 2), followed by a list of PDef.DItem
  /// Updates as field 3 under tag 26.
  /// </summary>
  public sealed class STC_AD_GOLD_REWARD_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AD_GOLD_REWARD_MSG> _parser = new pb::MessageParser<STC_AD_GOLD_REWARD_MSG>(() => new STC_AD_GOLD_REWARD_MSG());

    public static pb::MessageParser<STC_AD_GOLD_REWARD_MSG> Parser { get { return _parser; } }

    public const int AdNumFieldNumber = 1;
    private int adNum_;
    public int AdNum {
      get { return adNum_; }
      set {
        adNum_ = value;
      }
    }

    public const int ErrorCodeFieldNumber = 2;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int UpdatesFieldNumber = 3;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_updates_codec
        = pb::FieldCodec.ForMessage(26, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> updates_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Updates {
      get { return updates_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (AdNum != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AdNum);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      // Writes every DItem after the scalars. Each element is prefixed by tag 26 and its own
      // length.
      updates_.WriteTo(output, _repeated_updates_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (AdNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdNum);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      // Example: AdNum 2, ErrorCode 0 and one DItem with a 4-byte body give (1 + 1) + 0 + (1 + 1 +
      // 4) = 8.
      size += updates_.CalculateSize(_repeated_updates_codec);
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
            AdNum = input.ReadInt32();
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 26: {
            // Repeated tag-26 occurrences accumulate, so decoding the same bytes twice into one
            // instance doubles the Updates list.
            updates_.AddEntriesFrom(input, _repeated_updates_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Three int32 fields, AdNum, ErrorCode and Gold, as fields 1 to 3 under varint tags 8, 16 and
  /// 24. Each one is omitted when zero.
  /// </summary>
  public sealed class STC_AD_GOLD_UI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AD_GOLD_UI_MSG> _parser = new pb::MessageParser<STC_AD_GOLD_UI_MSG>(() => new STC_AD_GOLD_UI_MSG());

    public static pb::MessageParser<STC_AD_GOLD_UI_MSG> Parser { get { return _parser; } }

    public const int AdNumFieldNumber = 1;
    private int adNum_;
    public int AdNum {
      get { return adNum_; }
      set {
        adNum_ = value;
      }
    }

    public const int ErrorCodeFieldNumber = 2;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int GoldFieldNumber = 3;
    private int gold_;
    public int Gold {
      get { return gold_; }
      set {
        gold_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (AdNum != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AdNum);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      if (Gold != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Gold);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (AdNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdNum);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      // Gold 1000 takes a 2-byte varint, so it adds 3. With AdNum 1 and ErrorCode 0 the total is 2
      // + 0 + 3 = 5.
      if (Gold != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gold);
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
            AdNum = input.ReadInt32();
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 24: {
            Gold = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A single int32 Times as field 1 under tag 8. A Times of 0 produces an empty body.
  /// </summary>
  public sealed class STC_AD_TILI_INFO_RESULT_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AD_TILI_INFO_RESULT_MSG> _parser = new pb::MessageParser<STC_AD_TILI_INFO_RESULT_MSG>(() => new STC_AD_TILI_INFO_RESULT_MSG());

    public static pb::MessageParser<STC_AD_TILI_INFO_RESULT_MSG> Parser { get { return _parser; } }

    public const int TimesFieldNumber = 1;
    private int times_;
    public int Times {
      get { return times_; }
      set {
        times_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Times != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Times);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Times != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Times);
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
            Times = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two KeyNumber lists, Bfs as field 1 (tag 10) and Mds as field 2 (tag 18). In
  /// STC_ADItemReward_MSG, Mds is field 3 under tag 26 instead, so the two messages' bytes are not
  /// interchangeable for Mds.
  /// </summary>
  public sealed class STC_AdItemInfo_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AdItemInfo_MSG> _parser = new pb::MessageParser<STC_AdItemInfo_MSG>(() => new STC_AdItemInfo_MSG());

    public static pb::MessageParser<STC_AdItemInfo_MSG> Parser { get { return _parser; } }

    public const int BfsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PDef.KeyNumber> _repeated_bfs_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.KeyNumber.Parser);
    private readonly pbc::RepeatedField<global::PDef.KeyNumber> bfs_ = new pbc::RepeatedField<global::PDef.KeyNumber>();
    public pbc::RepeatedField<global::PDef.KeyNumber> Bfs {
      get { return bfs_; }
    }

    public const int MdsFieldNumber = 2;
    private static readonly pb::FieldCodec<global::PDef.KeyNumber> _repeated_mds_codec
        = pb::FieldCodec.ForMessage(18, global::PDef.KeyNumber.Parser);
    private readonly pbc::RepeatedField<global::PDef.KeyNumber> mds_ = new pbc::RepeatedField<global::PDef.KeyNumber>();
    public pbc::RepeatedField<global::PDef.KeyNumber> Mds {
      get { return mds_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      bfs_.WriteTo(output, _repeated_bfs_codec);
      mds_.WriteTo(output, _repeated_mds_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += bfs_.CalculateSize(_repeated_bfs_codec);
      // Example: one Bfs element with a 4-byte body and no Mds elements give 1 + 1 + 4 = 6.
      size += mds_.CalculateSize(_repeated_mds_codec);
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
            bfs_.AddEntriesFrom(input, _repeated_bfs_codec);
            break;
          }
          case 18: {
            mds_.AddEntriesFrom(input, _repeated_mds_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds two int64 fields Cd (1) and Lasttimeoftoday (4), a nested DAdData (2), an int32
  /// ErrorCode (3) and a DItem list Reward (5).
  /// </summary>
  public sealed class STC_Ad_Reward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Ad_Reward_MSG> _parser = new pb::MessageParser<STC_Ad_Reward_MSG>(() => new STC_Ad_Reward_MSG());

    public static pb::MessageParser<STC_Ad_Reward_MSG> Parser { get { return _parser; } }

    public const int CdFieldNumber = 1;
    private long cd_;
    public long Cd {
      get { return cd_; }
      set {
        cd_ = value;
      }
    }

    public const int DataFieldNumber = 2;
    /// <summary>
    /// Null means absent: WriteTo and CalculateSize skip it, and the setter accepts null to clear
    /// it.
    /// </summary>
    private global::POthers.DAdData data_;
    public global::POthers.DAdData Data {
      get { return data_; }
      set {
        data_ = value;
      }
    }

    public const int ErrorCodeFieldNumber = 3;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int LasttimeoftodayFieldNumber = 4;
    private long lasttimeoftoday_;
    public long Lasttimeoftoday {
      get { return lasttimeoftoday_; }
      set {
        lasttimeoftoday_ = value;
      }
    }

    public const int RewardFieldNumber = 5;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_reward_codec
        = pb::FieldCodec.ForMessage(42, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> reward_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Reward {
      get { return reward_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Cd != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Cd);
      }
      // A present DAdData with nothing set still writes tag 18 and a zero length, 2 bytes in all,
      // so an empty instance is distinguishable from null.
      if (data_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Data);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ErrorCode);
      }
      if (Lasttimeoftoday != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Lasttimeoftoday);
      }
      reward_.WriteTo(output, _repeated_reward_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (Cd != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Cd);
      }
      if (data_ != null) {
        // ComputeMessageSize includes the nested length prefix. Example: a DAdData with Flag 1 and
        // no rewards has a 2-byte body, so this adds 1 + 1 + 2 = 4.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (Lasttimeoftoday != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Lasttimeoftoday);
      }
      size += reward_.CalculateSize(_repeated_reward_codec);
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
            Cd = input.ReadInt64();
            break;
          }
          case 18: {
            // Merges into an existing instance instead of replacing it. If tag 18 appears twice,
            // the second body's Flag wins and its rewards are appended after the first body's.
            if (data_ == null) {
              data_ = new global::POthers.DAdData();
            }
            input.ReadMessage(data_);
            break;
          }
          case 24: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 32: {
            Lasttimeoftoday = input.ReadInt64();
            break;
          }
          // Tag 42 is (5 << 3) | 2, the length-delimited tag for field 5. Each occurrence appends
          // one DItem.
          case 42: {
            reward_.AddEntriesFrom(input, _repeated_reward_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Uses the same first four fields and tags as STC_Ad_Reward_MSG but has no field 5. Parsing an
  /// STC_Ad_Reward_MSG body with this parser keeps those four fields and skips the tag-42 entries.
  /// </summary>
  public sealed class STC_Ad_UI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Ad_UI_MSG> _parser = new pb::MessageParser<STC_Ad_UI_MSG>(() => new STC_Ad_UI_MSG());

    public static pb::MessageParser<STC_Ad_UI_MSG> Parser { get { return _parser; } }

    public const int CdFieldNumber = 1;
    private long cd_;
    public long Cd {
      get { return cd_; }
      set {
        cd_ = value;
      }
    }

    public const int DataFieldNumber = 2;
    private global::POthers.DAdData data_;
    public global::POthers.DAdData Data {
      get { return data_; }
      set {
        data_ = value;
      }
    }

    public const int ErrorCodeFieldNumber = 3;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int LasttimeoftodayFieldNumber = 4;
    private long lasttimeoftoday_;
    public long Lasttimeoftoday {
      get { return lasttimeoftoday_; }
      set {
        lasttimeoftoday_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Cd != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Cd);
      }
      // Writes the nested message with its length prefix whenever the reference is non-null, even
      // if every field inside is default.
      if (data_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Data);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ErrorCode);
      }
      if (Lasttimeoftoday != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Lasttimeoftoday);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Cd != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Cd);
      }
      if (data_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (Lasttimeoftoday != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Lasttimeoftoday);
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
            Cd = input.ReadInt64();
            break;
          }
          case 18: {
            if (data_ == null) {
              data_ = new global::POthers.DAdData();
            }
            // Parses the nested bytes into data_ within the length given on the wire. A repeated
            // tag 18 merges into the same instance.
            input.ReadMessage(data_);
            break;
          }
          case 24: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 32: {
            Lasttimeoftoday = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has no fields. It always encodes to zero bytes, and decoding skips every tag, so any content
  /// on the wire is discarded.
  /// </summary>
  public sealed class STC_LOOK_AD_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_LOOK_AD_MSG> _parser = new pb::MessageParser<STC_LOOK_AD_MSG>(() => new STC_LOOK_AD_MSG());

    public static pb::MessageParser<STC_LOOK_AD_MSG> Parser { get { return _parser; } }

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
            // Every tag lands in the default branch, so the loop only advances past fields until
            // ReadTag returns 0.
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// Wraps a list of SharedData records as field 1 under tag 10. Each element carries its own
  /// Timestamp and Type.
  /// </summary>
  public sealed class STC_Shared_Data_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Shared_Data_MSG> _parser = new pb::MessageParser<STC_Shared_Data_MSG>(() => new STC_Shared_Data_MSG());

    public static pb::MessageParser<STC_Shared_Data_MSG> Parser { get { return _parser; } }

    public const int DataFieldNumber = 1;
    private static readonly pb::FieldCodec<global::POthers.SharedData> _repeated_data_codec
        = pb::FieldCodec.ForMessage(10, global::POthers.SharedData.Parser);
    private readonly pbc::RepeatedField<global::POthers.SharedData> data_ = new pbc::RepeatedField<global::POthers.SharedData>();
    public pbc::RepeatedField<global::POthers.SharedData> Data {
      get { return data_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      data_.WriteTo(output, _repeated_data_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // Example: three records, each with Timestamp 1,000,000 and Type 1, have 6-byte bodies and
      // cost 3 × (1 + 1 + 6) = 24 bytes.
      size += data_.CalculateSize(_repeated_data_codec);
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
            // Each occurrence is parsed by SharedData.Parser into a new instance and appended, so
            // the list keeps wire order.
            data_.AddEntriesFrom(input, _repeated_data_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// An int32 ErrorCode (field 1), a DItem list Rewards (field 2) and an int64 Timestamp (field 3).
  /// Zero scalars and an empty list are omitted.
  /// </summary>
  public sealed class STC_Shared_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Shared_MSG> _parser = new pb::MessageParser<STC_Shared_MSG>(() => new STC_Shared_MSG());

    public static pb::MessageParser<STC_Shared_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int RewardsFieldNumber = 2;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_rewards_codec
        = pb::FieldCodec.ForMessage(18, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> rewards_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Rewards {
      get { return rewards_; }
    }

    public const int TimestampFieldNumber = 3;
    private long timestamp_;
    public long Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // The list is emitted between the scalars to keep field order 1, 2, 3. MergeFrom dispatches
      // on each tag on its own, so it accepts the fields in any order.
      rewards_.WriteTo(output, _repeated_rewards_codec);
      if (Timestamp != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Timestamp);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += rewards_.CalculateSize(_repeated_rewards_codec);
      if (Timestamp != 0L) {
        // Timestamp 1,000,000 adds 1 + 3 = 4. With ErrorCode 0 and no rewards, this 4 is the whole
        // size.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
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
            ErrorCode = input.ReadInt32();
            break;
          }
          case 18: {
            rewards_.AddEntriesFrom(input, _repeated_rewards_codec);
            break;
          }
          case 24: {
            // A later tag 24 overwrites the stored Timestamp, while tag-18 entries keep appending
            // to Rewards.
            Timestamp = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
