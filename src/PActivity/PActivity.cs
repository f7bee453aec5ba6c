/*
 * Defines protobuf messages for an activity listing and a star-tour ranking: CTS_ActivityList_MSG
 * and CTS_StarTourRank_MSG each carry only a Level, STC_ActivityList_MSG holds a list of
 * ActivityInfo entries, and STC_StarTourRank_MSG holds an error code plus a list of StarTourInfo
 * rows. ItemInfo holds a single string id. Every message follows the same scheme: WriteTo emits
 * non-default fields in field-number order, and CalculateSize predicts those bytes using the same
 * skip rules. MergeFrom reads tags until end of input, overwriting scalars, appending to lists and
 * skipping anything unknown. String setters reject null, so the Length checks in WriteTo and
 * CalculateSize never meet a null.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PActivity {

  #region Messages
  /// <summary>
  /// Cooldown and Expired are int64, while Id and Rank are int32; non-negative values produce the
  /// same varint bytes at either width, so the width only limits range.
  /// </summary>
  public sealed class ActivityInfo : pb::IMessage {
    /// <summary>
    /// Each parse creates a new ActivityInfo through the lambda and then fills it with MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<ActivityInfo> _parser = new pb::MessageParser<ActivityInfo>(() => new ActivityInfo());

    public static pb::MessageParser<ActivityInfo> Parser { get { return _parser; } }

    public const int CooldownFieldNumber = 1;
    private long cooldown_;
    public long Cooldown {
      get { return cooldown_; }
      set {
        cooldown_ = value;
      }
    }

    public const int ExpiredFieldNumber = 2;
    private long expired_;
    public long Expired {
      get { return expired_; }
      set {
        expired_ = value;
      }
    }

    public const int IdFieldNumber = 3;
    private int id_;
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int RankFieldNumber = 4;
    private int rank_;
    public int Rank {
      get { return rank_; }
      set {
        rank_ = value;
      }
    }

    /// <summary>
    /// Tags 8, 16, 24 and 32 are fields 1 to 4 with wire type 0, each field number times eight.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Cooldown != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Cooldown);
      }
      if (Expired != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Expired);
      }
      if (Id != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Id);
      }
      if (Rank != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Rank);
      }
    }

    /// <summary>
    /// A zero field contributes nothing; e.g. Id = 5 and Rank = 200 give (1 + 1) + (1 + 2) = 5
    /// bytes, because 200 needs two varint bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Cooldown != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Cooldown);
      }
      if (Expired != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Expired);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Rank != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rank);
      }
      return size;
    }

    /// <summary>
    /// A field that appears more than once keeps its last value, and absent fields are left
    /// untouched, so merging into a reused instance can mix old and new values.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Cooldown = input.ReadInt64();
            break;
          }
          case 16: {
            Expired = input.ReadInt64();
            break;
          }
          case 24: {
            Id = input.ReadInt32();
            break;
          }
          case 32: {
            Rank = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One int32 Level; a Level of 0 gives an empty encoding, which MergeFrom reads back as Level 0.
  /// </summary>
  public sealed class CTS_ActivityList_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_ActivityList_MSG> _parser = new pb::MessageParser<CTS_ActivityList_MSG>(() => new CTS_ActivityList_MSG());

    public static pb::MessageParser<CTS_ActivityList_MSG> Parser { get { return _parser; } }

    public const int LevelFieldNumber = 1;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Level != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Level);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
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
            Level = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Uses the same field, tag and layout as CTS_ActivityList_MSG, so the two encode identically for
  /// equal Level, and the bytes alone do not say which one was sent.
  /// </summary>
  public sealed class CTS_StarTourRank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_StarTourRank_MSG> _parser = new pb::MessageParser<CTS_StarTourRank_MSG>(() => new CTS_StarTourRank_MSG());

    public static pb::MessageParser<CTS_StarTourRank_MSG> Parser { get { return _parser; } }

    public const int LevelFieldNumber = 1;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Level != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Level);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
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
            Level = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps one string ItemId, written length-delimited under tag 10: field 1, wire type 2.
  /// </summary>
  public sealed class ItemInfo : pb::IMessage {
    private static readonly pb::MessageParser<ItemInfo> _parser = new pb::MessageParser<ItemInfo>(() => new ItemInfo());

    public static pb::MessageParser<ItemInfo> Parser { get { return _parser; } }

    public const int ItemIdFieldNumber = 1;
    private string itemId_ = "";
    public string ItemId {
      get { return itemId_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so ItemId is never null and the
        // Length check in WriteTo never throws.
        itemId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ItemId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ItemId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix, so a
      // three-character ASCII id costs 1 + 1 + 3 = 5 bytes; non-ASCII characters take more bytes
      // than their char count.
      if (ItemId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemId);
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
            ItemId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// List of ActivityInfo entries, each nested as a length-delimited submessage under tag 10.
  /// </summary>
  public sealed class STC_ActivityList_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ActivityList_MSG> _parser = new pb::MessageParser<STC_ActivityList_MSG>(() => new STC_ActivityList_MSG());

    public static pb::MessageParser<STC_ActivityList_MSG> Parser { get { return _parser; } }

    public const int ActivityAllFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PActivity.ActivityInfo> _repeated_activityAll_codec
        = pb::FieldCodec.ForMessage(10, global::PActivity.ActivityInfo.Parser);
    /// <summary>
    /// Get-only and never null; callers fill it in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::PActivity.ActivityInfo> activityAll_ = new pbc::RepeatedField<global::PActivity.ActivityInfo>();
    public pbc::RepeatedField<global::PActivity.ActivityInfo> ActivityAll {
      get { return activityAll_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      activityAll_.WriteTo(output, _repeated_activityAll_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += activityAll_.CalculateSize(_repeated_activityAll_codec);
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
            // Each tag-10 record parses into a new ActivityInfo that is appended, so entries
            // accumulate in arrival order.
            activityAll_.AddEntriesFrom(input, _repeated_activityAll_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// ErrorCode in field 1 and a list of StarTourInfo in field 2; WriteTo puts ErrorCode first, but
  /// MergeFrom accepts the fields in any order.
  /// </summary>
  public sealed class STC_StarTourRank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_StarTourRank_MSG> _parser = new pb::MessageParser<STC_StarTourRank_MSG>(() => new STC_StarTourRank_MSG());

    public static pb::MessageParser<STC_StarTourRank_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int InfoListFieldNumber = 2;
    /// <summary>
    /// 18 is field 2 times eight plus wire type 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::PActivity.StarTourInfo> _repeated_infoList_codec
        = pb::FieldCodec.ForMessage(18, global::PActivity.StarTourInfo.Parser);
    private readonly pbc::RepeatedField<global::PActivity.StarTourInfo> infoList_ = new pbc::RepeatedField<global::PActivity.StarTourInfo>();
    public pbc::RepeatedField<global::PActivity.StarTourInfo> InfoList {
      get { return infoList_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // An empty list adds no bytes, so a reply with ErrorCode 0 and no rows encodes to nothing.
      infoList_.WriteTo(output, _repeated_infoList_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += infoList_.CalculateSize(_repeated_infoList_codec);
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
            // Appends each StarTourInfo as it arrives, so list order matches the order of rows on
            // the wire.
            infoList_.AddEntriesFrom(input, _repeated_infoList_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One ranking row mixing strings, int32s and a bool across fields 1 to 7.
  /// </summary>
  public sealed class StarTourInfo : pb::IMessage {
    private static readonly pb::MessageParser<StarTourInfo> _parser = new pb::MessageParser<StarTourInfo>(() => new StarTourInfo());

    public static pb::MessageParser<StarTourInfo> Parser { get { return _parser; } }

    public const int NameFieldNumber = 1;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RankFieldNumber = 2;
    private int rank_;
    public int Rank {
      get { return rank_; }
      set {
        rank_ = value;
      }
    }

    public const int RecvRewardFieldNumber = 3;
    private bool recvReward_;
    /// <summary>
    /// Written only when true, so false cannot be told apart from absent.
    /// </summary>
    public bool RecvReward {
      get { return recvReward_; }
      set {
        recvReward_ = value;
      }
    }

    public const int StarFieldNumber = 4;
    private int star_;
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    public const int UnionIconFieldNumber = 5;
    private string unionIcon_ = "";
    public string UnionIcon {
      get { return unionIcon_; }
      set {
        unionIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UnionNameFieldNumber = 6;
    private string unionName_ = "";
    public string UnionName {
      get { return unionName_; }
      set {
        unionName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UserIdFieldNumber = 7;
    private string userId_ = "";
    public string UserId {
      get { return userId_; }
      set {
        userId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (Rank != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Rank);
      }
      if (RecvReward != false) {
        output.WriteRawTag(24);
        output.WriteBool(RecvReward);
      }
      if (Star != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Star);
      }
      if (UnionIcon.Length != 0) {
        // Tags 42, 50 and 58 are fields 5, 6 and 7 with wire type 2, i.e. n * 8 + 2.
        output.WriteRawTag(42);
        output.WriteString(UnionIcon);
      }
      if (UnionName.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(UnionName);
      }
      if (UserId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(UserId);
      }
    }

    /// <summary>
    /// Tracks WriteTo field by field; e.g. Name "abc", Rank 1, RecvReward true and everything else
    /// default give (1 + 1 + 3) + (1 + 1) + 2 = 9 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Rank != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rank);
      }
      if (RecvReward != false) {
        // A true bool costs one tag byte plus one value byte, so no helper call is needed.
        size += 1 + 1;
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (UnionIcon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UnionIcon);
      }
      if (UnionName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UnionName);
      }
      if (UserId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserId);
      }
      return size;
    }

    /// <summary>
    /// Fields are taken one tag at a time in whatever order they arrive; for a string field sent
    /// twice, the later value replaces the earlier one.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Name = input.ReadString();
            break;
          }
          case 16: {
            Rank = input.ReadInt32();
            break;
          }
          case 24: {
            // ReadBool treats any non-zero varint as true.
            RecvReward = input.ReadBool();
            break;
          }
          case 32: {
            Star = input.ReadInt32();
            break;
          }
          case 42: {
            UnionIcon = input.ReadString();
            break;
          }
          case 50: {
            UnionName = input.ReadString();
            break;
          }
          case 58: {
            UserId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
