/*
 * Defines Protocol Buffers (proto3) messages for quests on top of Google.Protobuf. Some hold a
 * single int, some an error code with a list of PDef.DItem or of DQuest, some no fields at all,
 * and DQuest is the per-quest record the lists carry. Each type works the same way: CalculateSize
 * adds up tag and payload bytes for every field not at its default, and WriteTo emits exactly
 * those fields in ascending field-number order. MergeFrom reads tags until the stream reports 0,
 * sends known tags into the matching property and skips the rest. Each static Parser builds a
 * fresh instance through its factory and fills it with MergeFrom, so nested DQuest entries are
 * decoded through DQuest.Parser.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PQuest {

  #region Messages
  /// <summary>
  /// Carries one int as field 1, a varint under tag 8, which is (1 &lt;&lt; 3) | 0. A QuestSn of 0
  /// is never written, so on the wire 0 and unset are the same thing and a receiver reads both back
  /// as 0.
  /// </summary>
  public sealed class CTS_DailyQuestReward_MSG : pb::IMessage {
    /// <summary>
    /// The factory lambda runs once per parse, so every parsed message is a new, separate instance.
    /// </summary>
    private static readonly pb::MessageParser<CTS_DailyQuestReward_MSG> _parser = new pb::MessageParser<CTS_DailyQuestReward_MSG>(() => new CTS_DailyQuestReward_MSG());

    public static pb::MessageParser<CTS_DailyQuestReward_MSG> Parser { get { return _parser; } }

    public const int QuestSnFieldNumber = 1;
    private int questSn_;
    public int QuestSn {
      get { return questSn_; }
      set {
        questSn_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Proto3 leaves default values out, so a zero QuestSn makes the whole message zero bytes
      // long.
      if (QuestSn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(QuestSn);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (QuestSn != 0) {
        // The 1 is the tag byte, which fits in one byte for field numbers below 16. Worked sizes:
        // QuestSn 5 gives 1 + 1 = 2, 300 gives 1 + 2 = 3, and any negative value gives 1 + 10 =
        // 11, because negative int32 values are sign-extended to a 10-byte varint.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(QuestSn);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop. If field 1 appears more than once,
      // the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped rather than rejected, so extra fields from a sender
            // are dropped and are not written back out by WriteTo.
            input.SkipLastField();
            break;
          case 8: {
            QuestSn = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same field layout and encoding as CTS_DailyQuestReward_MSG, so the bytes alone do not tell the
  /// two types apart.
  /// </summary>
  public sealed class CTS_GameQuestReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_GameQuestReward_MSG> _parser = new pb::MessageParser<CTS_GameQuestReward_MSG>(() => new CTS_GameQuestReward_MSG());

    public static pb::MessageParser<CTS_GameQuestReward_MSG> Parser { get { return _parser; } }

    public const int QuestSnFieldNumber = 1;
    private int questSn_;
    public int QuestSn {
      get { return questSn_; }
      set {
        questSn_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (QuestSn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(QuestSn);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (QuestSn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(QuestSn);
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
            QuestSn = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has no fields: WriteTo writes nothing and CalculateSize returns 0, so the encoded form is
  /// always empty.
  /// </summary>
  public sealed class CTS_QuestReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_QuestReward_MSG> _parser = new pb::MessageParser<CTS_QuestReward_MSG>(() => new CTS_QuestReward_MSG());

    public static pb::MessageParser<CTS_QuestReward_MSG> Parser { get { return _parser; } }

    public void WriteTo(pb::CodedOutputStream output) {
    }

    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// Any input is accepted, and every field in it is skipped.
    /// </summary>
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

  /// <summary>
  /// Also has no fields and encodes to zero bytes, like CTS_QuestReward_MSG.
  /// </summary>
  public sealed class CTS_QuestUI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_QuestUI_MSG> _parser = new pb::MessageParser<CTS_QuestUI_MSG>(() => new CTS_QuestUI_MSG());

    public static pb::MessageParser<CTS_QuestUI_MSG> Parser { get { return _parser; } }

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

  /// <summary>
  /// NotNull is an int, encoded exactly like QuestSn in the messages above, and a value of 0 yields
  /// an empty encoding.
  /// </summary>
  public sealed class CTS_ZJQuestData_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_ZJQuestData_MSG> _parser = new pb::MessageParser<CTS_ZJQuestData_MSG>(() => new CTS_ZJQuestData_MSG());

    public static pb::MessageParser<CTS_ZJQuestData_MSG> Parser { get { return _parser; } }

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
  /// A single quest record with eleven fields, numbered 1 to 11. Ints, bools and the enum are
  /// varints; strings are length-delimited. Each field is written only when it is not at its
  /// default.
  /// </summary>
  public sealed class DQuest : pb::IMessage {
    private static readonly pb::MessageParser<DQuest> _parser = new pb::MessageParser<DQuest>(() => new DQuest());

    public static pb::MessageParser<DQuest> Parser { get { return _parser; } }

    public const int CurprogressFieldNumber = 1;
    private int curprogress_;
    public int Curprogress {
      get { return curprogress_; }
      set {
        curprogress_ = value;
      }
    }

    public const int DescriptionFieldNumber = 2;
    /// <summary>
    /// Strings start as "" rather than null, so the Length checks in WriteTo and CalculateSize can
    /// never see null.
    /// </summary>
    private string description_ = "";
    public string Description {
      get { return description_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the non-null rule above.
        // To clear a string field, assign "", which is then omitted from the encoding.
        description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int FinishFieldNumber = 3;
    private bool finish_;
    public bool Finish {
      get { return finish_; }
      set {
        finish_ = value;
      }
    }

    public const int HongbaoFieldNumber = 4;
    private bool hongbao_;
    public bool Hongbao {
      get { return hongbao_; }
      set {
        hongbao_ = value;
      }
    }

    public const int ObtainFieldNumber = 5;
    private int obtain_;
    public int Obtain {
      get { return obtain_; }
      set {
        obtain_ = value;
      }
    }

    public const int Param1FieldNumber = 6;
    private string param1_ = "";
    public string Param1 {
      get { return param1_; }
      set {
        param1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int Param2FieldNumber = 7;
    private string param2_ = "";
    public string Param2 {
      get { return param2_; }
      set {
        param2_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int QuestSnFieldNumber = 8;
    private int questSn_;
    public int QuestSn {
      get { return questSn_; }
      set {
        questSn_ = value;
      }
    }

    public const int RewardKeyFieldNumber = 9;
    private string rewardKey_ = "";
    public string RewardKey {
      get { return rewardKey_; }
      set {
        rewardKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RewardNumFieldNumber = 10;
    private string rewardNum_ = "";
    public string RewardNum {
      get { return rewardNum_; }
      set {
        rewardNum_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TypeFieldNumber = 11;
    /// <summary>
    /// Starts at the enum's zero value, and WriteTo writes it only when its underlying int is
    /// non-zero.
    /// </summary>
    private global::PQuest.DQuestType type_ = 0;
    public global::PQuest.DQuestType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>
    /// Each tag is (field number &lt;&lt; 3) | wire type, with type 0 for varints and type 2 for
    /// length-delimited data. For example, Description is field 2 so its tag is 18, Finish is field
    /// 3 so 24, and Type is field 11 so 88.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Curprogress != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Curprogress);
      }
      // An empty string is omitted, so "" and unset are the same on the wire.
      if (Description.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Description);
      }
      // A false bool is omitted, so only true values cost bytes.
      if (Finish != false) {
        output.WriteRawTag(24);
        output.WriteBool(Finish);
      }
      if (Hongbao != false) {
        output.WriteRawTag(32);
        output.WriteBool(Hongbao);
      }
      if (Obtain != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Obtain);
      }
      if (Param1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Param1);
      }
      if (Param2.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(Param2);
      }
      if (QuestSn != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(QuestSn);
      }
      if (RewardKey.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(RewardKey);
      }
      if (RewardNum.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(RewardNum);
      }
      if (Type != 0) {
        output.WriteRawTag(88);
        output.WriteEnum((int) Type);
      }
    }

    /// <summary>
    /// Must count exactly the fields WriteTo writes, with the same conditions. A buffer sized from
    /// this result before WriteTo would otherwise be too small or left partly unfilled.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Curprogress != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Curprogress);
      }
      if (Description.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For example,
        // Description "abc" costs 1 tag + 1 length + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Description);
      }
      if (Finish != false) {
        // A true bool is always a one-byte varint, so with the tag it costs exactly 2 bytes.
        size += 1 + 1;
      }
      if (Hongbao != false) {
        size += 1 + 1;
      }
      if (Obtain != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Obtain);
      }
      if (Param1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Param1);
      }
      if (Param2.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Param2);
      }
      if (QuestSn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(QuestSn);
      }
      if (RewardKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RewardKey);
      }
      if (RewardNum.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RewardNum);
      }
      if (Type != 0) {
        // An enum is sized like an int32, so a negative underlying value costs 10 bytes plus the
        // tag.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      return size;
    }

    /// <summary>
    /// Fields may arrive in any order. Scalars and strings take the last value read, and any field
    /// absent from the input keeps whatever the instance already held.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Curprogress = input.ReadInt32();
            break;
          }
          case 18: {
            // Goes through the property setter. ReadString never yields null, so the non-null
            // check always passes here.
            Description = input.ReadString();
            break;
          }
          case 24: {
            Finish = input.ReadBool();
            break;
          }
          case 32: {
            Hongbao = input.ReadBool();
            break;
          }
          case 40: {
            Obtain = input.ReadInt32();
            break;
          }
          case 50: {
            Param1 = input.ReadString();
            break;
          }
          case 58: {
            Param2 = input.ReadString();
            break;
          }
          case 64: {
            QuestSn = input.ReadInt32();
            break;
          }
          case 74: {
            RewardKey = input.ReadString();
            break;
          }
          case 82: {
            RewardNum = input.ReadString();
            break;
          }
          case 88: {
            // Assigns the backing field directly. An int that matches no defined member is kept as
            // a cast value, since C# enums hold any int.
            type_ = (global::PQuest.DQuestType) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int error code as field 1 and a repeated PDef.DItem list as field 2.
  /// </summary>
  public sealed class STC_DailyQuestReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_DailyQuestReward_MSG> _parser = new pb::MessageParser<STC_DailyQuestReward_MSG>(() => new STC_DailyQuestReward_MSG());

    public static pb::MessageParser<STC_DailyQuestReward_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int RewardsFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2. The codec writes each DItem as its own tagged,
    /// length-prefixed entry and reads entries back through DItem.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_rewards_codec
        = pb::FieldCodec.ForMessage(18, global::PDef.DItem.Parser);
    /// <summary>
    /// The list is readonly and has no setter, so it is never null. Callers change its contents
    /// with Add or Clear rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::PDef.DItem> rewards_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Rewards {
      get { return rewards_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // An empty list writes nothing. Writing ErrorCode first keeps ascending field-number order.
      rewards_.WriteTo(output, _repeated_rewards_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      // Each element adds its tag byte, the varint length of its body, and the body size. For
      // example, two items of 3 bytes each add 2 * (1 + 1 + 3) = 10.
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
            ErrorCode = input.ReadInt32();
            break;
          }
          case 18: {
            // Appends rather than replaces. Merging two inputs into one instance therefore
            // concatenates the rewards, while ErrorCode is simply overwritten by the later value.
            rewards_.AddEntriesFrom(input, _repeated_rewards_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same layout and encoding as STC_DailyQuestReward_MSG: an error code plus a repeated DItem list
  /// under tag 18.
  /// </summary>
  public sealed class STC_GameQuestReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_GameQuestReward_MSG> _parser = new pb::MessageParser<STC_GameQuestReward_MSG>(() => new STC_GameQuestReward_MSG());

    public static pb::MessageParser<STC_GameQuestReward_MSG> Parser { get { return _parser; } }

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

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      rewards_.WriteTo(output, _repeated_rewards_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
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
            ErrorCode = input.ReadInt32();
            break;
          }
          case 18: {
            rewards_.AddEntriesFrom(input, _repeated_rewards_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has no fields and encodes to an empty byte sequence, like the other field-less messages.
  /// </summary>
  public sealed class STC_QuestReward_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_QuestReward_MSG> _parser = new pb::MessageParser<STC_QuestReward_MSG>(() => new STC_QuestReward_MSG());

    public static pb::MessageParser<STC_QuestReward_MSG> Parser { get { return _parser; } }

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

  /// <summary>
  /// Also has no fields. MergeFrom skips everything, and CalculateSize is always 0.
  /// </summary>
  public sealed class STC_QuestUI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_QuestUI_MSG> _parser = new pb::MessageParser<STC_QuestUI_MSG>(() => new STC_QuestUI_MSG());

    public static pb::MessageParser<STC_QuestUI_MSG> Parser { get { return _parser; } }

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

  /// <summary>
  /// Carries two DQuest lists, DailyQuests as field 1 and GameQuests as field 3, with an int error
  /// code as field 2 between them.
  /// </summary>
  public sealed class STC_ZJQuestData_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ZJQuestData_MSG> _parser = new pb::MessageParser<STC_ZJQuestData_MSG>(() => new STC_ZJQuestData_MSG());

    public static pb::MessageParser<STC_ZJQuestData_MSG> Parser { get { return _parser; } }

    public const int DailyQuestsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2. Each DQuest is written length-prefixed, and
    /// DQuest.Parser rebuilds it on read.
    /// </summary>
    private static readonly pb::FieldCodec<global::PQuest.DQuest> _repeated_dailyQuests_codec
        = pb::FieldCodec.ForMessage(10, global::PQuest.DQuest.Parser);
    private readonly pbc::RepeatedField<global::PQuest.DQuest> dailyQuests_ = new pbc::RepeatedField<global::PQuest.DQuest>();
    public pbc::RepeatedField<global::PQuest.DQuest> DailyQuests {
      get { return dailyQuests_; }
    }

    public const int ErrorCodeFieldNumber = 2;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int GameQuestsFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with wire type 2. It uses the same DQuest encoding as the daily list, but
    /// under its own field number.
    /// </summary>
    private static readonly pb::FieldCodec<global::PQuest.DQuest> _repeated_gameQuests_codec
        = pb::FieldCodec.ForMessage(26, global::PQuest.DQuest.Parser);
    private readonly pbc::RepeatedField<global::PQuest.DQuest> gameQuests_ = new pbc::RepeatedField<global::PQuest.DQuest>();
    public pbc::RepeatedField<global::PQuest.DQuest> GameQuests {
      get { return gameQuests_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Writes the daily list, then the error code, then the game list, which matches field order
      // 1, 2, 3. Each list element is encoded through DQuest's own WriteTo.
      dailyQuests_.WriteTo(output, _repeated_dailyQuests_codec);
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      gameQuests_.WriteTo(output, _repeated_gameQuests_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // For example, two daily quests of 4 bytes each contribute 2 * (1 + 1 + 4) = 12 bytes, with
      // nothing added when a list is empty.
      size += dailyQuests_.CalculateSize(_repeated_dailyQuests_codec);
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += gameQuests_.CalculateSize(_repeated_gameQuests_codec);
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
            // Each tag-10 entry is parsed into a new DQuest and appended, so the list keeps the
            // order the entries arrived in.
            dailyQuests_.AddEntriesFrom(input, _repeated_dailyQuests_codec);
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 26: {
            gameQuests_.AddEntriesFrom(input, _repeated_gameQuests_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
