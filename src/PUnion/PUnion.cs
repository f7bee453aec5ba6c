/*
 * Defines the PUnion message classes, each serialized to and from protobuf wire format by three
 * methods that must stay in step. WriteTo emits set fields in ascending field-number order,
 * CalculateSize adds up exactly the same bytes, and MergeFrom loops over tags until ReadTag
 * returns 0. Non-repeated fields equal to their default (0, false or an empty string) are never
 * written, so they cannot be told apart from absent ones. Nested messages such as Union,
 * UnionInfo, UMember, USkill and ChatMsg are written with a length prefix, and MergeFrom creates a
 * nested instance only when its tag appears.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PUnion {

  #region Messages
  /// <summary>
  /// Holds a single int32, NotNull, under field 1; left at 0, the message encodes to zero bytes.
  /// </summary>
  public sealed class CTS_AskLiveUnion_MSG : pb::IMessage {
    /// <summary>
    /// The parser's factory builds a new instance for every parse, so parsed messages never share
    /// state.
    /// </summary>
    private static readonly pb::MessageParser<CTS_AskLiveUnion_MSG> _parser = new pb::MessageParser<CTS_AskLiveUnion_MSG>(() => new CTS_AskLiveUnion_MSG());

    public static pb::MessageParser<CTS_AskLiveUnion_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// Tag 8 is field 1 with wire type 0 (varint). NotNull = 5 is written as the two bytes 8, 5,
    /// while a negative value is sign-extended and takes ten varint bytes.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    /// <summary>
    /// The leading 1 is the tag byte; every tag in this file is below 128 and fits in one varint
    /// byte. NotNull = 300 gives 1 + 2 = 3, and NotNull = -1 gives 1 + 10 = 11.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// Loops until ReadTag returns 0 at the end of the input. Tags other than 8 are skipped and not
    /// kept, and a second tag 8 overwrites the first value.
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
  /// Carries one string, Text, under field 1 with tag 10 (wire type 2, length-delimited).
  /// </summary>
  public sealed class CTS_ChatUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_ChatUnion_MSG> _parser = new pb::MessageParser<CTS_ChatUnion_MSG>(() => new CTS_ChatUnion_MSG());

    public static pb::MessageParser<CTS_ChatUnion_MSG> Parser { get { return _parser; } }

    public const int TextFieldNumber = 1;
    private string text_ = "";
    public string Text {
      get { return text_; }
      // CheckNotNull throws ArgumentNullException for null, which is what lets WriteTo and
      // CalculateSize read Text.Length without a null test.
      set {
        text_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// An empty Text is not written. "hi" goes out as 10, 2 and then its two UTF-8 bytes.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Text.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Text);
      }
    }

    /// <summary>
    /// ComputeStringSize counts the length prefix plus the UTF-8 bytes, not the chars: "hi" is 1 +
    /// 2 = 3, and the tag byte makes 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Text.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Text);
      }
      return size;
    }

    /// <summary>
    /// ReadString decodes the length-prefixed UTF-8 bytes and the setter stores them; a later tag
    /// 10 replaces the earlier text.
    /// </summary>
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

  /// <summary>
  /// Has five fields: int32 City (1) and Province (5), strings Icon (2) and Name (4), and a nested
  /// UnionInfo, Info, under field 3.
  /// </summary>
  public sealed class CTS_CreateUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_CreateUnion_MSG> _parser = new pb::MessageParser<CTS_CreateUnion_MSG>(() => new CTS_CreateUnion_MSG());

    public static pb::MessageParser<CTS_CreateUnion_MSG> Parser { get { return _parser; } }

    public const int CityFieldNumber = 1;
    private int city_;
    public int City {
      get { return city_; }
      set {
        city_ = value;
      }
    }

    public const int IconFieldNumber = 2;
    private string icon_ = "";
    public string Icon {
      get { return icon_; }
      set {
        icon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int InfoFieldNumber = 3;
    private global::PUnion.UnionInfo info_;
    public global::PUnion.UnionInfo Info {
      get { return info_; }
      // The setter keeps the reference it is given and accepts null. Changes made later to that
      // UnionInfo object therefore show up when this message is written.
      set {
        info_ = value;
      }
    }

    public const int NameFieldNumber = 4;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ProvinceFieldNumber = 5;
    private int province_;
    public int Province {
      get { return province_; }
      set {
        province_ = value;
      }
    }

    /// <summary>
    /// Tags 8, 18, 26, 34 and 40 are fields 1 to 5; 8 and 40 are varints, while 18, 26 and 34 are
    /// length-delimited. Info is written whenever it is non-null, even with all its fields at
    /// defaults, and then comes out as the two bytes 26, 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (City != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(City);
      }
      if (Icon.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Icon);
      }
      if (info_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Info);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Name);
      }
      if (Province != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Province);
      }
    }

    /// <summary>
    /// A nested-message term is the tag byte plus ComputeMessageSize, which already includes the
    /// length prefix, so an empty Info adds 1 + 1 = 2. Every condition here must match WriteTo, or
    /// any buffer or length prefix sized from this value will be wrong.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (City != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(City);
      }
      if (Icon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon);
      }
      if (info_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Province != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Province);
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
            City = input.ReadInt32();
            break;
          }
          case 18: {
            Icon = input.ReadString();
            break;
          }
          case 26: {
            // The first tag 26 creates Info. Later tag 26 blocks merge into that same instance
            // instead of replacing it, so fields set by an earlier block survive unless a later
            // one sets them again.
            if (info_ == null) {
              info_ = new global::PUnion.UnionInfo();
            }
            // ReadMessage reads the length prefix and limits UnionInfo.MergeFrom to that many
            // bytes. Its ReadTag therefore returns 0 at the end of the nested block rather than at
            // the end of the stream.
            input.ReadMessage(info_);
            break;
          }
          case 34: {
            Name = input.ReadString();
            break;
          }
          case 40: {
            Province = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one int64, AskMsgHashcode, under field 1.
  /// </summary>
  public sealed class CTS_HelpUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_HelpUnion_MSG> _parser = new pb::MessageParser<CTS_HelpUnion_MSG>(() => new CTS_HelpUnion_MSG());

    public static pb::MessageParser<CTS_HelpUnion_MSG> Parser { get { return _parser; } }

    public const int AskMsgHashcodeFieldNumber = 1;
    private long askMsgHashcode_;
    public long AskMsgHashcode {
      get { return askMsgHashcode_; }
      set {
        askMsgHashcode_ = value;
      }
    }

    /// <summary>
    /// Written as a plain varint: 1 takes one byte, and any negative value takes ten.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (AskMsgHashcode != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(AskMsgHashcode);
      }
    }

    /// <summary>
    /// AskMsgHashcode = 1 gives 1 + 1 = 2. The value 2^40 needs 41 bits, which is six 7-bit groups,
    /// so the size is 1 + 6 = 7.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (AskMsgHashcode != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(AskMsgHashcode);
      }
      return size;
    }

    /// <summary>
    /// Only tag 8 is matched. The same field number sent length-delimited (tag 10) falls to default
    /// and is skipped, not converted.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            AskMsgHashcode = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a bool, ReceiveSkill (field 1), and an int64, UnionId (field 2).
  /// </summary>
  public sealed class CTS_JoinUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_JoinUnion_MSG> _parser = new pb::MessageParser<CTS_JoinUnion_MSG>(() => new CTS_JoinUnion_MSG());

    public static pb::MessageParser<CTS_JoinUnion_MSG> Parser { get { return _parser; } }

    public const int ReceiveSkillFieldNumber = 1;
    private bool receiveSkill_;
    public bool ReceiveSkill {
      get { return receiveSkill_; }
      set {
        receiveSkill_ = value;
      }
    }

    public const int UnionIdFieldNumber = 2;
    private long unionId_;
    public long UnionId {
      get { return unionId_; }
      set {
        unionId_ = value;
      }
    }

    /// <summary>
    /// ReceiveSkill is written only when true, as tag 8 and the single byte 1; false leaves no
    /// trace in the output.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ReceiveSkill != false) {
        output.WriteRawTag(8);
        output.WriteBool(ReceiveSkill);
      }
      if (UnionId != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(UnionId);
      }
    }

    /// <summary>
    /// The bool term is fixed at 1 + 1, the tag plus one byte. ReceiveSkill = true with UnionId =
    /// 1000 gives 2 + (1 + 2) = 5.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ReceiveSkill != false) {
        size += 1 + 1;
      }
      if (UnionId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UnionId);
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
          // ReadBool treats any non-zero varint as true, so a sender writing 2 still yields true.
          case 8: {
            ReceiveSkill = input.ReadBool();
            break;
          }
          case 16: {
            UnionId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds KickId as a string under field 1, so a numeric id has to be turned into text before it
  /// is set.
  /// </summary>
  public sealed class CTS_KickMember_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_KickMember_MSG> _parser = new pb::MessageParser<CTS_KickMember_MSG>(() => new CTS_KickMember_MSG());

    public static pb::MessageParser<CTS_KickMember_MSG> Parser { get { return _parser; } }

    public const int KickIdFieldNumber = 1;
    private string kickId_ = "";
    public string KickId {
      get { return kickId_; }
      set {
        kickId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// An empty KickId is not written, and a reader then gets the empty default.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (KickId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(KickId);
      }
    }

    /// <summary>
    /// A ten-character ASCII KickId costs 1 + 1 + 10 = 12 bytes: the tag, the length and the
    /// content.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (KickId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(KickId);
      }
      return size;
    }

    /// <summary>
    /// Merging a second input into the same instance replaces KickId only if that input carries tag
    /// 10; otherwise the old value stays.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            KickId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same single-field shape as CTS_AskLiveUnion_MSG: one int32 NotNull at field 1.
  /// </summary>
  public sealed class CTS_LeaveUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_LeaveUnion_MSG> _parser = new pb::MessageParser<CTS_LeaveUnion_MSG>(() => new CTS_LeaveUnion_MSG());

    public static pb::MessageParser<CTS_LeaveUnion_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// With NotNull at 0 the output is empty, which is still a complete encoding of this message.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    /// <summary>
    /// Returns 0 when NotNull is 0, and 2 for any value from 1 to 127.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// An empty input ends the loop on the first ReadTag and leaves NotNull at 0.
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
  /// Holds one int32 NotNull at field 1, with zero treated as unset.
  /// </summary>
  public sealed class CTS_OpenChatUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_OpenChatUnion_MSG> _parser = new pb::MessageParser<CTS_OpenChatUnion_MSG>(() => new CTS_OpenChatUnion_MSG());

    public static pb::MessageParser<CTS_OpenChatUnion_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// NotNull = -1 costs eleven bytes: tag 8 plus a ten-byte sign-extended varint.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    /// <summary>
    /// This condition must stay identical to the one in WriteTo, or the counted size will disagree
    /// with the bytes actually written.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// Any tag other than 8 is skipped and not stored, so writing the message again drops it.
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
  /// Wraps one int64, UnionId, under field 1.
  /// </summary>
  public sealed class CTS_OpenUnionMemberList_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_OpenUnionMemberList_MSG> _parser = new pb::MessageParser<CTS_OpenUnionMemberList_MSG>(() => new CTS_OpenUnionMemberList_MSG());

    public static pb::MessageParser<CTS_OpenUnionMemberList_MSG> Parser { get { return _parser; } }

    public const int UnionIdFieldNumber = 1;
    private long unionId_;
    public long UnionId {
      get { return unionId_; }
      set {
        unionId_ = value;
      }
    }

    /// <summary>
    /// UnionId = 0 is not written, so a receiver cannot tell it from a missing id.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (UnionId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(UnionId);
      }
    }

    /// <summary>
    /// UnionId = 5000000000 needs 33 bits, which is five 7-bit varint groups, so the total is 1 + 5
    /// = 6.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (UnionId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UnionId);
      }
      return size;
    }

    /// <summary>
    /// An int32 sent under tag 8 decodes to the same number here, negatives included, because int32
    /// values are sign-extended to 64 bits on the wire.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            UnionId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds only NotNull at field 1.
  /// </summary>
  public sealed class CTS_OpenUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_OpenUnion_MSG> _parser = new pb::MessageParser<CTS_OpenUnion_MSG>(() => new CTS_OpenUnion_MSG());

    public static pb::MessageParser<CTS_OpenUnion_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// 127 is the largest NotNull that fits in one varint byte; it goes out as 8, 127.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    /// <summary>
    /// NotNull = 128 spills into a second varint byte, giving 1 + 2 = 3.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// Nothing checks that NotNull was present; a missing field simply leaves it at 0.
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
  /// Carries a single string, SearchName, under field 1.
  /// </summary>
  public sealed class CTS_QueryUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_QueryUnion_MSG> _parser = new pb::MessageParser<CTS_QueryUnion_MSG>(() => new CTS_QueryUnion_MSG());

    public static pb::MessageParser<CTS_QueryUnion_MSG> Parser { get { return _parser; } }

    public const int SearchNameFieldNumber = 1;
    private string searchName_ = "";
    public string SearchName {
      get { return searchName_; }
      set {
        searchName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// An empty SearchName sends nothing, so an empty query and an absent one arrive the same way.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (SearchName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(SearchName);
      }
    }

    /// <summary>
    /// The size counts UTF-8 bytes: two characters of three bytes each give 1 + 1 + 6 = 8.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (SearchName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SearchName);
      }
      return size;
    }

    /// <summary>
    /// Tag 10 replaces SearchName each time it appears, so the last occurrence in the input wins.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            SearchName = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one nested UnionInfo, Info, under field 1 (tag 10).
  /// </summary>
  public sealed class CTS_SetUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_SetUnion_MSG> _parser = new pb::MessageParser<CTS_SetUnion_MSG>(() => new CTS_SetUnion_MSG());

    public static pb::MessageParser<CTS_SetUnion_MSG> Parser { get { return _parser; } }

    public const int InfoFieldNumber = 1;
    private global::PUnion.UnionInfo info_;
    public global::PUnion.UnionInfo Info {
      get { return info_; }
      // Null is accepted here and makes WriteTo leave the field out.
      set {
        info_ = value;
      }
    }

    /// <summary>
    /// A non-null Info with Desc, LvMin and Open all at their defaults still writes tag 10 followed
    /// by length 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (info_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Info);
      }
    }

    /// <summary>
    /// With only LvMin = 5 set, Info's own size is 2 (tag 16 and value 5). ComputeMessageSize adds
    /// one length byte for 3, and the total is 1 + 3 = 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (info_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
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
            // Info is created only when tag 10 appears, so input without it leaves Info null; a
            // second tag 10 merges into the first instance.
            if (info_ == null) {
              info_ = new global::PUnion.UnionInfo();
            }
            input.ReadMessage(info_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a single int32 NotNull at field 1.
  /// </summary>
  public sealed class CTS_UnionBattleURank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionBattleURank_MSG> _parser = new pb::MessageParser<CTS_UnionBattleURank_MSG>(() => new CTS_UnionBattleURank_MSG());

    public static pb::MessageParser<CTS_UnionBattleURank_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// Writes tag 8 and the varint only for a non-zero NotNull.
    /// </summary>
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

    /// <summary>
    /// A later tag 8 overwrites an earlier one, so the last value wins.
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
  /// Has the same layout as CTS_UnionBattleURank_MSG, so equal values give identical bytes; only
  /// the parser the receiver picks tells them apart.
  /// </summary>
  public sealed class CTS_UnionBattleWRank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionBattleWRank_MSG> _parser = new pb::MessageParser<CTS_UnionBattleWRank_MSG>(() => new CTS_UnionBattleWRank_MSG());

    public static pb::MessageParser<CTS_UnionBattleWRank_MSG> Parser { get { return _parser; } }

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

    /// <summary>
    /// NotNull = 20000 is above 16383 and needs three varint bytes, giving 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// Unknown fields are skipped: their bytes are consumed from the input but not kept.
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
  /// Holds one int32 NotNull at field 1.
  /// </summary>
  public sealed class CTS_UnionBattle_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionBattle_MSG> _parser = new pb::MessageParser<CTS_UnionBattle_MSG>(() => new CTS_UnionBattle_MSG());

    public static pb::MessageParser<CTS_UnionBattle_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// Emits 8 followed by the varint for non-zero values, and nothing otherwise.
    /// </summary>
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

    /// <summary>
    /// An input made only of unknown fields leaves NotNull at 0.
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
  /// Holds one int32, NoUse, at field 1, encoded the same way as the NotNull fields in this file.
  /// </summary>
  public sealed class CTS_UnionBox_Get_Conf_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionBox_Get_Conf_MSG> _parser = new pb::MessageParser<CTS_UnionBox_Get_Conf_MSG>(() => new CTS_UnionBox_Get_Conf_MSG());

    public static pb::MessageParser<CTS_UnionBox_Get_Conf_MSG> Parser { get { return _parser; } }

    public const int NoUseFieldNumber = 1;
    private int noUse_;
    public int NoUse {
      get { return noUse_; }
      set {
        noUse_ = value;
      }
    }

    /// <summary>
    /// With NoUse left at 0 the encoding is empty.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (NoUse != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NoUse);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NoUse != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NoUse);
      }
      return size;
    }

    /// <summary>
    /// Every tag except 8 is skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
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
  /// Has the same single int32 NoUse at field 1 as CTS_UnionBox_Get_Conf_MSG, so equal values
  /// encode identically.
  /// </summary>
  public sealed class CTS_UnionBox_Open_UI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionBox_Open_UI_MSG> _parser = new pb::MessageParser<CTS_UnionBox_Open_UI_MSG>(() => new CTS_UnionBox_Open_UI_MSG());

    public static pb::MessageParser<CTS_UnionBox_Open_UI_MSG> Parser { get { return _parser; } }

    public const int NoUseFieldNumber = 1;
    private int noUse_;
    public int NoUse {
      get { return noUse_; }
      set {
        noUse_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NoUse != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NoUse);
      }
    }

    /// <summary>
    /// Returns 0 when NoUse is 0; otherwise one tag byte plus 1 to 10 varint bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (NoUse != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NoUse);
      }
      return size;
    }

    /// <summary>
    /// A second tag 8 replaces the first value.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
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
  /// Holds a single int64, UnionId, at field 1, laid out like CTS_OpenUnionMemberList_MSG.
  /// </summary>
  public sealed class CTS_UnionInfo_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionInfo_MSG> _parser = new pb::MessageParser<CTS_UnionInfo_MSG>(() => new CTS_UnionInfo_MSG());

    public static pb::MessageParser<CTS_UnionInfo_MSG> Parser { get { return _parser; } }

    public const int UnionIdFieldNumber = 1;
    private long unionId_;
    public long UnionId {
      get { return unionId_; }
      set {
        unionId_ = value;
      }
    }

    /// <summary>
    /// UnionId = 1 gives the bytes 8, 1; zero gives nothing.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (UnionId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(UnionId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (UnionId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UnionId);
      }
      return size;
    }

    /// <summary>
    /// Reads UnionId from tag 8 and skips everything else.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            UnionId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds two strings, GameId (field 1) and GameToken (field 2), each length-delimited.
  /// </summary>
  public sealed class CTS_UnionLogin_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionLogin_MSG> _parser = new pb::MessageParser<CTS_UnionLogin_MSG>(() => new CTS_UnionLogin_MSG());

    public static pb::MessageParser<CTS_UnionLogin_MSG> Parser { get { return _parser; } }

    public const int GameIdFieldNumber = 1;
    private string gameId_ = "";
    public string GameId {
      get { return gameId_; }
      set {
        gameId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int GameTokenFieldNumber = 2;
    private string gameToken_ = "";
    public string GameToken {
      get { return gameToken_; }
      set {
        gameToken_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Each string is written only when non-empty: GameId with tag 10, then GameToken with tag 18.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (GameId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(GameId);
      }
      if (GameToken.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GameToken);
      }
    }

    /// <summary>
    /// GameId "42" with a 32-character ASCII GameToken gives (1 + 1 + 2) + (1 + 1 + 32) = 38.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (GameId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GameId);
      }
      if (GameToken.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GameToken);
      }
      return size;
    }

    /// <summary>
    /// Input order does not matter, because each tag is dispatched on its own; GameToken may arrive
    /// before GameId.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            GameId = input.ReadString();
            break;
          }
          case 18: {
            GameToken = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one int32, Type, at field 1.
  /// </summary>
  public sealed class CTS_UnionRank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionRank_MSG> _parser = new pb::MessageParser<CTS_UnionRank_MSG>(() => new CTS_UnionRank_MSG());

    public static pb::MessageParser<CTS_UnionRank_MSG> Parser { get { return _parser; } }

    public const int TypeFieldNumber = 1;
    private int type_;
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>
    /// Type = 0 is not sent, so 0 is also what the reader sees when the field is omitted.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      return size;
    }

    /// <summary>
    /// The last tag 8 in the input decides Type.
    /// </summary>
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
  /// Holds only NotNull at field 1.
  /// </summary>
  public sealed class CTS_UnionSkillInfo_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionSkillInfo_MSG> _parser = new pb::MessageParser<CTS_UnionSkillInfo_MSG>(() => new CTS_UnionSkillInfo_MSG());

    public static pb::MessageParser<CTS_UnionSkillInfo_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// Leaves the field out when NotNull is 0.
    /// </summary>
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

    /// <summary>
    /// Tag 8 sets NotNull; all other tags are skipped.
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
  /// Holds one int32, Id, at field 1.
  /// </summary>
  public sealed class CTS_UnionSkillLevelup_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionSkillLevelup_MSG> _parser = new pb::MessageParser<CTS_UnionSkillLevelup_MSG>(() => new CTS_UnionSkillLevelup_MSG());

    public static pb::MessageParser<CTS_UnionSkillLevelup_MSG> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>
    /// An Id of 0 is dropped from the output, so 0 cannot be sent as a real id.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
    }

    /// <summary>
    /// Id = 1500 needs two varint bytes, giving 1 + 2 = 3.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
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
            Id = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same layout as CTS_UnionSkillLevelup_MSG: an int32 Id at field 1.
  /// </summary>
  public sealed class CTS_UnionSkillReceive_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionSkillReceive_MSG> _parser = new pb::MessageParser<CTS_UnionSkillReceive_MSG>(() => new CTS_UnionSkillReceive_MSG());

    public static pb::MessageParser<CTS_UnionSkillReceive_MSG> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      return size;
    }

    /// <summary>
    /// Decoding the bytes of either type as the other yields the same Id.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a repeated string field, Keys, at field 1.
  /// </summary>
  public sealed class CTS_UserLive_Confirm_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UserLive_Confirm_MSG> _parser = new pb::MessageParser<CTS_UserLive_Confirm_MSG>(() => new CTS_UserLive_Confirm_MSG());

    public static pb::MessageParser<CTS_UserLive_Confirm_MSG> Parser { get { return _parser; } }

    public const int KeysFieldNumber = 1;
    /// <summary>
    /// ForString(10) ties the codec to tag 10. Strings are never packed, so every element carries
    /// its own tag and length.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_keys_codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// The list is readonly and has no setter: callers change it in place with Add, AddRange or
    /// Clear.
    /// </summary>
    private readonly pbc::RepeatedField<string> keys_ = new pbc::RepeatedField<string>();
    public pbc::RepeatedField<string> Keys {
      get { return keys_; }
    }

    /// <summary>
    /// Writes every element in list order, empty strings included; an empty list writes nothing.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      keys_.WriteTo(output, _repeated_keys_codec);
    }

    /// <summary>
    /// Keys ["a", "bc"] cost (1 + 1 + 1) + (1 + 1 + 2) = 7.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      size += keys_.CalculateSize(_repeated_keys_codec);
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Each tag 10 appends one string. The list keeps input order and duplicates, and it
          // grows further if the same instance is merged again.
          case 10: {
            keys_.AddEntriesFrom(input, _repeated_keys_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one int32 NotNull at field 1.
  /// </summary>
  public sealed class CTS_UserLive_Init_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UserLive_Init_MSG> _parser = new pb::MessageParser<CTS_UserLive_Init_MSG>(() => new CTS_UserLive_Init_MSG());

    public static pb::MessageParser<CTS_UserLive_Init_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// Zero is left out, so the default message has no bytes.
    /// </summary>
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

    /// <summary>
    /// Tag 8 sets NotNull; anything else is skipped.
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
  /// Holds one int32 NotNull at field 1.
  /// </summary>
  public sealed class CTS_User_UnionSkill_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_User_UnionSkill_MSG> _parser = new pb::MessageParser<CTS_User_UnionSkill_MSG>(() => new CTS_User_UnionSkill_MSG());

    public static pb::MessageParser<CTS_User_UnionSkill_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// Writes 8 and the varint only for a non-zero NotNull.
    /// </summary>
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

    /// <summary>
    /// An empty input leaves NotNull at 0.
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
  /// Describes a chat entry with int64 Hashcode, Timestamp and UserId and strings Name and Text. It
  /// appears nested in STC_ChatUnion_Bro_Add_MSG, STC_ChatUpdate_Bro_MSG and the TextAll list of
  /// STC_OpenChatUnion_MSG.
  /// </summary>
  public sealed class ChatMsg : pb::IMessage {
    private static readonly pb::MessageParser<ChatMsg> _parser = new pb::MessageParser<ChatMsg>(() => new ChatMsg());

    public static pb::MessageParser<ChatMsg> Parser { get { return _parser; } }

    public const int HashcodeFieldNumber = 1;
    private long hashcode_;
    public long Hashcode {
      get { return hashcode_; }
      set {
        hashcode_ = value;
      }
    }

    public const int NameFieldNumber = 2;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TextFieldNumber = 3;
    private string text_ = "";
    public string Text {
      get { return text_; }
      set {
        text_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TimestampFieldNumber = 4;
    private long timestamp_;
    public long Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    public const int UserIdFieldNumber = 5;
    private long userId_;
    public long UserId {
      get { return userId_; }
      set {
        userId_ = value;
      }
    }

    /// <summary>
    /// Tags 8, 18, 26, 32 and 40 alternate wire types: the int64 fields use varint (0) and the
    /// strings use length-delimited (2).
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Hashcode != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Hashcode);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (Text.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Text);
      }
      if (Timestamp != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Timestamp);
      }
      if (UserId != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(UserId);
      }
    }

    /// <summary>
    /// When this message is nested, this value becomes the length prefix the parent writes, so it
    /// must match WriteTo exactly. Hashcode 1, Name "a", empty Text, Timestamp 0 and UserId 1 give
    /// 2 + 3 + 0 + 0 + 2 = 7.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Hashcode != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Hashcode);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Text.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Text);
      }
      if (Timestamp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
      }
      if (UserId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UserId);
      }
      return size;
    }

    /// <summary>
    /// When read as a nested message, this loop ends at the parent's length limit, not at the end
    /// of the whole stream.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Hashcode = input.ReadInt64();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            Text = input.ReadString();
            break;
          }
          case 32: {
            Timestamp = input.ReadInt64();
            break;
          }
          case 40: {
            UserId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds three strings, Key, Name and UserId, at fields 1 to 3. UserId is text here, unlike the
  /// int64 UserId in ChatMsg and UMember.
  /// </summary>
  public sealed class HelpInfo : pb::IMessage {
    private static readonly pb::MessageParser<HelpInfo> _parser = new pb::MessageParser<HelpInfo>(() => new HelpInfo());

    public static pb::MessageParser<HelpInfo> Parser { get { return _parser; } }

    public const int KeyFieldNumber = 1;
    private string key_ = "";
    public string Key {
      get { return key_; }
      set {
        key_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int NameFieldNumber = 2;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UserIdFieldNumber = 3;
    private string userId_ = "";
    public string UserId {
      get { return userId_; }
      set {
        userId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Each non-empty string goes out with tags 10, 18 and 26 in turn.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Key.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Key);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (UserId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(UserId);
      }
    }

    /// <summary>
    /// Key "k", empty Name and UserId "12" give (1 + 1 + 1) + 0 + (1 + 1 + 2) = 7.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Key.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Key);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (UserId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserId);
      }
      return size;
    }

    /// <summary>
    /// A tag 24, as an int64 UserId at field 3 would be written, does not match case 26 and is
    /// skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Key = input.ReadString();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            UserId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds only ErrorCode, an int32 at field 1.
  /// </summary>
  public sealed class STC_AskLiveUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AskLiveUnion_MSG> _parser = new pb::MessageParser<STC_AskLiveUnion_MSG>(() => new STC_AskLiveUnion_MSG());

    public static pb::MessageParser<STC_AskLiveUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    /// <summary>
    /// An ErrorCode of 0 is not written, so an empty message decodes to ErrorCode 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
    }

    /// <summary>
    /// A negative ErrorCode costs 1 + 10 = 11 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      return size;
    }

    /// <summary>
    /// The last tag 8 sets ErrorCode; all others are skipped.
    /// </summary>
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
        }
      }
    }

  }

  /// <summary>
  /// Wraps one ChatMsg under field 1, with tag 10.
  /// </summary>
  public sealed class STC_ChatUnion_Bro_Add_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ChatUnion_Bro_Add_MSG> _parser = new pb::MessageParser<STC_ChatUnion_Bro_Add_MSG>(() => new STC_ChatUnion_Bro_Add_MSG());

    public static pb::MessageParser<STC_ChatUnion_Bro_Add_MSG> Parser { get { return _parser; } }

    public const int ChatMsgFieldNumber = 1;
    private global::PUnion.ChatMsg chatMsg_;
    public global::PUnion.ChatMsg ChatMsg {
      get { return chatMsg_; }
      // Stores the reference as given; null means the field is absent.
      set {
        chatMsg_ = value;
      }
    }

    /// <summary>
    /// A non-null ChatMsg is written as tag 10, then its CalculateSize as a length, then its own
    /// fields.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (chatMsg_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ChatMsg);
      }
    }

    /// <summary>
    /// Tag byte plus ComputeMessageSize; a ChatMsg of size 7 adds 1 + 1 + 7 = 9.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (chatMsg_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChatMsg);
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
            // The ChatMsg is created on the first tag 10. Later blocks merge into it, so a later
            // block's Text replaces the earlier one while fields it omits stay.
            if (chatMsg_ == null) {
              chatMsg_ = new global::PUnion.ChatMsg();
            }
            input.ReadMessage(chatMsg_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one int64 Hashcode at field 1, the same type and number ChatMsg uses for its own
  /// Hashcode.
  /// </summary>
  public sealed class STC_ChatUnion_Bro_Remove_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ChatUnion_Bro_Remove_MSG> _parser = new pb::MessageParser<STC_ChatUnion_Bro_Remove_MSG>(() => new STC_ChatUnion_Bro_Remove_MSG());

    public static pb::MessageParser<STC_ChatUnion_Bro_Remove_MSG> Parser { get { return _parser; } }

    public const int HashcodeFieldNumber = 1;
    private long hashcode_;
    public long Hashcode {
      get { return hashcode_; }
      set {
        hashcode_ = value;
      }
    }

    /// <summary>
    /// Hashcode 0 is not written, so it cannot be distinguished from absent.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Hashcode != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Hashcode);
      }
    }

    /// <summary>
    /// A negative Hashcode costs 1 + 10 = 11 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Hashcode != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Hashcode);
      }
      return size;
    }

    /// <summary>
    /// A later tag 8 overwrites an earlier one.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Hashcode = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int64 ChatMills at field 1 and an int32 ErrorCode at field 2.
  /// </summary>
  public sealed class STC_ChatUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ChatUnion_MSG> _parser = new pb::MessageParser<STC_ChatUnion_MSG>(() => new STC_ChatUnion_MSG());

    public static pb::MessageParser<STC_ChatUnion_MSG> Parser { get { return _parser; } }

    public const int ChatMillsFieldNumber = 1;
    private long chatMills_;
    public long ChatMills {
      get { return chatMills_; }
      set {
        chatMills_ = value;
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

    /// <summary>
    /// Each field is written independently: ChatMills can be sent with ErrorCode 0, and the other
    /// way round.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ChatMills != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(ChatMills);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
    }

    /// <summary>
    /// ChatMills = 1000000000000 is below 2^40, so it needs 40 bits and 6 varint bytes; with
    /// ErrorCode 3 the total is (1 + 6) + (1 + 1) = 9.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ChatMills != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ChatMills);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 is read as int64 and tag 16 as int32; anything else is skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ChatMills = input.ReadInt64();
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
  /// Has the same shape as STC_ChatUnion_Bro_Add_MSG: a single ChatMsg under field 1, so equal
  /// contents encode identically.
  /// </summary>
  public sealed class STC_ChatUpdate_Bro_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ChatUpdate_Bro_MSG> _parser = new pb::MessageParser<STC_ChatUpdate_Bro_MSG>(() => new STC_ChatUpdate_Bro_MSG());

    public static pb::MessageParser<STC_ChatUpdate_Bro_MSG> Parser { get { return _parser; } }

    public const int ChatMsgFieldNumber = 1;
    private global::PUnion.ChatMsg chatMsg_;
    public global::PUnion.ChatMsg ChatMsg {
      get { return chatMsg_; }
      // Holds the reference as given; assigning null removes the field from the output.
      set {
        chatMsg_ = value;
      }
    }

    /// <summary>
    /// Writes tag 10, the length, then the ChatMsg fields, only when ChatMsg is set.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (chatMsg_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ChatMsg);
      }
    }

    /// <summary>
    /// Returns 0 when ChatMsg is null.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (chatMsg_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChatMsg);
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
            // The ChatMsg is created lazily; repeated tag 10 blocks merge into one instance.
            if (chatMsg_ == null) {
              chatMsg_ = new global::PUnion.ChatMsg();
            }
            input.ReadMessage(chatMsg_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int32 ErrorCode, an int64 UnionId and a repeated list of PDef.DItem named Updates.
  /// </summary>
  public sealed class STC_CreateUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_CreateUnion_MSG> _parser = new pb::MessageParser<STC_CreateUnion_MSG>(() => new STC_CreateUnion_MSG());

    public static pb::MessageParser<STC_CreateUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int UnionIdFieldNumber = 2;
    private long unionId_;
    public long UnionId {
      get { return unionId_; }
      set {
        unionId_ = value;
      }
    }

    public const int UpdatesFieldNumber = 3;
    /// <summary>
    /// The codec uses tag 26 (field 3, length-delimited) and DItem.Parser, which makes a new DItem
    /// for every element read.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_updates_codec
        = pb::FieldCodec.ForMessage(26, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> updates_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Updates {
      get { return updates_; }
    }

    /// <summary>
    /// Writes the scalars first, then every Updates element with its own tag 26 and length, in list
    /// order.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (UnionId != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(UnionId);
      }
      updates_.WriteTo(output, _repeated_updates_codec);
    }

    /// <summary>
    /// The list's size is added last, matching WriteTo; each element counts one tag byte plus its
    /// length-prefixed size.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (UnionId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UnionId);
      }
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
            ErrorCode = input.ReadInt32();
            break;
          }
          case 16: {
            UnionId = input.ReadInt64();
            break;
          }
          // Each tag 26 appends exactly one DItem, parsed within that element's length.
          case 26: {
            updates_.AddEntriesFrom(input, _repeated_updates_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int64 Cooldown, an int32 ErrorCode and a single nested PDef.DItem, Reward.
  /// </summary>
  public sealed class STC_HelpUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_HelpUnion_MSG> _parser = new pb::MessageParser<STC_HelpUnion_MSG>(() => new STC_HelpUnion_MSG());

    public static pb::MessageParser<STC_HelpUnion_MSG> Parser { get { return _parser; } }

    public const int CooldownFieldNumber = 1;
    private long cooldown_;
    public long Cooldown {
      get { return cooldown_; }
      set {
        cooldown_ = value;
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

    public const int RewardFieldNumber = 3;
    private global::PDef.DItem reward_;
    public global::PDef.DItem Reward {
      get { return reward_; }
      // Stores the reference as given; null means no reward is written.
      set {
        reward_ = value;
      }
    }

    /// <summary>
    /// Writes tags 8, 16 and 26 in order, each only when its value is non-zero or non-null.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Cooldown != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Cooldown);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      if (reward_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Reward);
      }
    }

    /// <summary>
    /// Cooldown = 60 with no Reward and ErrorCode 0 gives 1 + 1 = 2.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Cooldown != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Cooldown);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (reward_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Reward);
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
            Cooldown = input.ReadInt64();
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 26: {
            // A new DItem is built on the first tag 26, and further tag 26 blocks merge into it.
            if (reward_ == null) {
              reward_ = new global::PDef.DItem();
            }
            input.ReadMessage(reward_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// The widest reply here: ErrorCode, repeated UMember and USkill lists, one nested Union, and a
  /// repeated DItem list named Updates.
  /// </summary>
  public sealed class STC_JoinUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_JoinUnion_MSG> _parser = new pb::MessageParser<STC_JoinUnion_MSG>(() => new STC_JoinUnion_MSG());

    public static pb::MessageParser<STC_JoinUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MembersFieldNumber = 2;
    /// <summary>
    /// Tag 18 marks field 2, length-delimited; each occurrence is one UMember.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.UMember> _repeated_members_codec
        = pb::FieldCodec.ForMessage(18, global::PUnion.UMember.Parser);
    private readonly pbc::RepeatedField<global::PUnion.UMember> members_ = new pbc::RepeatedField<global::PUnion.UMember>();
    public pbc::RepeatedField<global::PUnion.UMember> Members {
      get { return members_; }
    }

    public const int SkillsFieldNumber = 3;
    /// <summary>
    /// Tag 26 marks field 3; each occurrence is one USkill.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.USkill> _repeated_skills_codec
        = pb::FieldCodec.ForMessage(26, global::PUnion.USkill.Parser);
    private readonly pbc::RepeatedField<global::PUnion.USkill> skills_ = new pbc::RepeatedField<global::PUnion.USkill>();
    public pbc::RepeatedField<global::PUnion.USkill> Skills {
      get { return skills_; }
    }

    public const int UnionFieldNumber = 4;
    /// <summary>
    /// Holds a single Union, unlike the repeated Union list in STC_OpenUnion_MSG.
    /// </summary>
    private global::PUnion.Union union_;
    public global::PUnion.Union Union {
      get { return union_; }
      set {
        union_ = value;
      }
    }

    public const int UpdatesFieldNumber = 5;
    /// <summary>
    /// Tag 42 marks field 5, length-delimited; each occurrence is one DItem.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_updates_codec
        = pb::FieldCodec.ForMessage(42, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> updates_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Updates {
      get { return updates_; }
    }

    /// <summary>
    /// Writes in field order: ErrorCode, every member (18), every skill (26), the Union (34) if
    /// set, then every update (42).
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      members_.WriteTo(output, _repeated_members_codec);
      skills_.WriteTo(output, _repeated_skills_codec);
      if (union_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Union);
      }
      updates_.WriteTo(output, _repeated_updates_codec);
    }

    /// <summary>
    /// Sums every part, with empty lists adding 0. Two members of encoded size 10 each add 2 × (1 +
    /// 1 + 10) = 24.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += members_.CalculateSize(_repeated_members_codec);
      size += skills_.CalculateSize(_repeated_skills_codec);
      if (union_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Union);
      }
      size += updates_.CalculateSize(_repeated_updates_codec);
      return size;
    }

    /// <summary>
    /// Repeated lists append on each tag, the Union merges on each tag 34, and ErrorCode keeps the
    /// last value seen.
    /// </summary>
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
            members_.AddEntriesFrom(input, _repeated_members_codec);
            break;
          }
          case 26: {
            skills_.AddEntriesFrom(input, _repeated_skills_codec);
            break;
          }
          case 34: {
            if (union_ == null) {
              union_ = new global::PUnion.Union();
            }
            input.ReadMessage(union_);
            break;
          }
          case 42: {
            updates_.AddEntriesFrom(input, _repeated_updates_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds only an int32 ErrorCode at field 1.
  /// </summary>
  public sealed class STC_KickMember_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_KickMember_MSG> _parser = new pb::MessageParser<STC_KickMember_MSG>(() => new STC_KickMember_MSG());

    public static pb::MessageParser<STC_KickMember_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    /// <summary>
    /// ErrorCode 0 writes nothing.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
    }

    /// <summary>
    /// ErrorCode = 200 needs two varint bytes, giving 3.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 sets ErrorCode; all other tags are skipped.
    /// </summary>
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
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode plus a repeated list of Union entries, UnionList.
  /// </summary>
  public sealed class STC_LeaveUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_LeaveUnion_MSG> _parser = new pb::MessageParser<STC_LeaveUnion_MSG>(() => new STC_LeaveUnion_MSG());

    public static pb::MessageParser<STC_LeaveUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int UnionListFieldNumber = 2;
    /// <summary>
    /// Tag 18 marks field 2, length-delimited, with elements parsed by Union.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.Union> _repeated_unionList_codec
        = pb::FieldCodec.ForMessage(18, global::PUnion.Union.Parser);
    private readonly pbc::RepeatedField<global::PUnion.Union> unionList_ = new pbc::RepeatedField<global::PUnion.Union>();
    public pbc::RepeatedField<global::PUnion.Union> UnionList {
      get { return unionList_; }
    }

    /// <summary>
    /// ErrorCode comes first, then each Union as tag 18, length and body, in list order.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      unionList_.WriteTo(output, _repeated_unionList_codec);
    }

    /// <summary>
    /// One Union holding only Id = 9 has size 2, so it adds 1 + 1 + 2 = 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += unionList_.CalculateSize(_repeated_unionList_codec);
      return size;
    }

    /// <summary>
    /// Each tag 18 appends one Union; merging into a used instance adds to the existing list.
    /// </summary>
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
            unionList_.AddEntriesFrom(input, _repeated_unionList_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode plus a repeated ChatMsg list, TextAll.
  /// </summary>
  public sealed class STC_OpenChatUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_OpenChatUnion_MSG> _parser = new pb::MessageParser<STC_OpenChatUnion_MSG>(() => new STC_OpenChatUnion_MSG());

    public static pb::MessageParser<STC_OpenChatUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int TextAllFieldNumber = 2;
    /// <summary>
    /// Tag 18 marks field 2; each occurrence is parsed by ChatMsg.Parser into a new ChatMsg.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.ChatMsg> _repeated_textAll_codec
        = pb::FieldCodec.ForMessage(18, global::PUnion.ChatMsg.Parser);
    private readonly pbc::RepeatedField<global::PUnion.ChatMsg> textAll_ = new pbc::RepeatedField<global::PUnion.ChatMsg>();
    public pbc::RepeatedField<global::PUnion.ChatMsg> TextAll {
      get { return textAll_; }
    }

    /// <summary>
    /// TextAll entries are written in list order, so a reader receives them in the same order.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      textAll_.WriteTo(output, _repeated_textAll_codec);
    }

    /// <summary>
    /// Each entry counts its tag, its length prefix and its own CalculateSize.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += textAll_.CalculateSize(_repeated_textAll_codec);
      return size;
    }

    /// <summary>
    /// Each tag 18 appends one ChatMsg to TextAll.
    /// </summary>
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
            textAll_.AddEntriesFrom(input, _repeated_textAll_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a single repeated UMember list at field 1, with no error code.
  /// </summary>
  public sealed class STC_OpenUnionMemberList_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_OpenUnionMemberList_MSG> _parser = new pb::MessageParser<STC_OpenUnionMemberList_MSG>(() => new STC_OpenUnionMemberList_MSG());

    public static pb::MessageParser<STC_OpenUnionMemberList_MSG> Parser { get { return _parser; } }

    public const int MembersFieldNumber = 1;
    /// <summary>
    /// Tag 10 marks field 1, length-delimited, with each element built by UMember.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.UMember> _repeated_members_codec
        = pb::FieldCodec.ForMessage(10, global::PUnion.UMember.Parser);
    private readonly pbc::RepeatedField<global::PUnion.UMember> members_ = new pbc::RepeatedField<global::PUnion.UMember>();
    public pbc::RepeatedField<global::PUnion.UMember> Members {
      get { return members_; }
    }

    /// <summary>
    /// An empty Members list produces an empty message.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      members_.WriteTo(output, _repeated_members_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += members_.CalculateSize(_repeated_members_codec);
      return size;
    }

    /// <summary>
    /// Each tag 10 appends one UMember; other tags are skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            members_.AddEntriesFrom(input, _repeated_members_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode, a bool OwnMyself, a repeated list named Union and an int64 UnionId.
  /// </summary>
  public sealed class STC_OpenUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_OpenUnion_MSG> _parser = new pb::MessageParser<STC_OpenUnion_MSG>(() => new STC_OpenUnion_MSG());

    public static pb::MessageParser<STC_OpenUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int OwnMyselfFieldNumber = 2;
    private bool ownMyself_;
    public bool OwnMyself {
      get { return ownMyself_; }
      set {
        ownMyself_ = value;
      }
    }

    public const int UnionFieldNumber = 3;
    private static readonly pb::FieldCodec<global::PUnion.Union> _repeated_union_codec
        = pb::FieldCodec.ForMessage(26, global::PUnion.Union.Parser);
    /// <summary>
    /// Despite the singular name, Union here is a RepeatedField that can hold any number of Union
    /// messages.
    /// </summary>
    private readonly pbc::RepeatedField<global::PUnion.Union> union_ = new pbc::RepeatedField<global::PUnion.Union>();
    public pbc::RepeatedField<global::PUnion.Union> Union {
      get { return union_; }
    }

    public const int UnionIdFieldNumber = 4;
    private long unionId_;
    public long UnionId {
      get { return unionId_; }
      set {
        unionId_ = value;
      }
    }

    /// <summary>
    /// The list sits between OwnMyself (tag 16) and UnionId (tag 32); each of its elements carries
    /// tag 26.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (OwnMyself != false) {
        output.WriteRawTag(16);
        output.WriteBool(OwnMyself);
      }
      union_.WriteTo(output, _repeated_union_codec);
      if (UnionId != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(UnionId);
      }
    }

    /// <summary>
    /// OwnMyself = true adds a fixed 2 bytes, and a zero UnionId adds nothing.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (OwnMyself != false) {
        size += 1 + 1;
      }
      size += union_.CalculateSize(_repeated_union_codec);
      if (UnionId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UnionId);
      }
      return size;
    }

    /// <summary>
    /// Tag 16 sets OwnMyself, each tag 26 appends a Union, and tag 32 sets UnionId.
    /// </summary>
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
          case 16: {
            OwnMyself = input.ReadBool();
            break;
          }
          case 26: {
            union_.AddEntriesFrom(input, _repeated_union_codec);
            break;
          }
          case 32: {
            UnionId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same fields and tags as STC_LeaveUnion_MSG: ErrorCode at 1 and a repeated Union list
  /// at 2.
  /// </summary>
  public sealed class STC_QueryUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_QueryUnion_MSG> _parser = new pb::MessageParser<STC_QueryUnion_MSG>(() => new STC_QueryUnion_MSG());

    public static pb::MessageParser<STC_QueryUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int UnionListFieldNumber = 2;
    /// <summary>
    /// Tag 18 marks field 2, with each element parsed by Union.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.Union> _repeated_unionList_codec
        = pb::FieldCodec.ForMessage(18, global::PUnion.Union.Parser);
    private readonly pbc::RepeatedField<global::PUnion.Union> unionList_ = new pbc::RepeatedField<global::PUnion.Union>();
    public pbc::RepeatedField<global::PUnion.Union> UnionList {
      get { return unionList_; }
    }

    /// <summary>
    /// Writes ErrorCode when non-zero, then the list.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      unionList_.WriteTo(output, _repeated_unionList_codec);
    }

    /// <summary>
    /// An empty UnionList with ErrorCode 0 gives 0.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += unionList_.CalculateSize(_repeated_unionList_codec);
      return size;
    }

    /// <summary>
    /// List entries accumulate; nothing clears UnionList before reading.
    /// </summary>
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
            unionList_.AddEntriesFrom(input, _repeated_unionList_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode at field 1 and a nested UnionInfo, Info, at field 2.
  /// </summary>
  public sealed class STC_SetUnion_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_SetUnion_MSG> _parser = new pb::MessageParser<STC_SetUnion_MSG>(() => new STC_SetUnion_MSG());

    public static pb::MessageParser<STC_SetUnion_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int InfoFieldNumber = 2;
    private global::PUnion.UnionInfo info_;
    public global::PUnion.UnionInfo Info {
      get { return info_; }
      set {
        // Stores the reference as given; null leaves Info out of the output.
        info_ = value;
      }
    }

    /// <summary>
    /// Info uses tag 18 here, while CTS_SetUnion_MSG puts it under tag 10.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (info_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Info);
      }
    }

    /// <summary>
    /// ErrorCode 0 with an empty Info gives 1 + 1 = 2.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (info_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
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
            // Info is created on the first tag 18 and merged into on later ones.
            if (info_ == null) {
              info_ = new global::PUnion.UnionInfo();
            }
            input.ReadMessage(info_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has no fields: WriteTo emits nothing, CalculateSize always returns 0, and MergeFrom skips
  /// every field it meets.
  /// </summary>
  public sealed class STC_UnionBattleChange_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionBattleChange_MSG> _parser = new pb::MessageParser<STC_UnionBattleChange_MSG>(() => new STC_UnionBattleChange_MSG());

    public static pb::MessageParser<STC_UnionBattleChange_MSG> Parser { get { return _parser; } }

    public void WriteTo(pb::CodedOutputStream output) {
    }

    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// Still walks the whole input and skips each field, so any content is consumed rather than
    /// left in the stream.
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
  /// Holds ErrorCode, a single UBURank MyRank and a repeated UBURank list, Ranks.
  /// </summary>
  public sealed class STC_UnionBattleURank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionBattleURank_MSG> _parser = new pb::MessageParser<STC_UnionBattleURank_MSG>(() => new STC_UnionBattleURank_MSG());

    public static pb::MessageParser<STC_UnionBattleURank_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MyRankFieldNumber = 2;
    private global::PUnion.UBURank myRank_;
    public global::PUnion.UBURank MyRank {
      get { return myRank_; }
      // Stores the reference as given. If the same UBURank object is also added to Ranks, it is
      // encoded twice, once under each tag.
      set {
        myRank_ = value;
      }
    }

    public const int RanksFieldNumber = 3;
    /// <summary>
    /// Tag 26 marks field 3; each occurrence is one UBURank.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.UBURank> _repeated_ranks_codec
        = pb::FieldCodec.ForMessage(26, global::PUnion.UBURank.Parser);
    private readonly pbc::RepeatedField<global::PUnion.UBURank> ranks_ = new pbc::RepeatedField<global::PUnion.UBURank>();
    public pbc::RepeatedField<global::PUnion.UBURank> Ranks {
      get { return ranks_; }
    }

    /// <summary>
    /// Writes ErrorCode (8), MyRank (18) if set, then every Ranks entry (26).
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (myRank_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(MyRank);
      }
      ranks_.WriteTo(output, _repeated_ranks_codec);
    }

    /// <summary>
    /// Each Ranks entry counts tag, length and body, so an entry of size 9 adds 11.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (myRank_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MyRank);
      }
      size += ranks_.CalculateSize(_repeated_ranks_codec);
      return size;
    }

    /// <summary>
    /// MyRank and Ranks are filled from separate tags, so the decoded MyRank is a distinct object
    /// from every list entry.
    /// </summary>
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
            if (myRank_ == null) {
              myRank_ = new global::PUnion.UBURank();
            }
            input.ReadMessage(myRank_);
            break;
          }
          case 26: {
            ranks_.AddEntriesFrom(input, _repeated_ranks_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same layout as STC_UnionBattleURank_MSG, but with UBWRank entries.
  /// </summary>
  public sealed class STC_UnionBattleWRank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionBattleWRank_MSG> _parser = new pb::MessageParser<STC_UnionBattleWRank_MSG>(() => new STC_UnionBattleWRank_MSG());

    public static pb::MessageParser<STC_UnionBattleWRank_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MyRankFieldNumber = 2;
    private global::PUnion.UBWRank myRank_;
    public global::PUnion.UBWRank MyRank {
      get { return myRank_; }
      // Stores the reference as given; null means absent.
      set {
        myRank_ = value;
      }
    }

    public const int RanksFieldNumber = 3;
    /// <summary>
    /// Tag 26 marks field 3, with elements parsed by UBWRank.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.UBWRank> _repeated_ranks_codec
        = pb::FieldCodec.ForMessage(26, global::PUnion.UBWRank.Parser);
    private readonly pbc::RepeatedField<global::PUnion.UBWRank> ranks_ = new pbc::RepeatedField<global::PUnion.UBWRank>();
    public pbc::RepeatedField<global::PUnion.UBWRank> Ranks {
      get { return ranks_; }
    }

    /// <summary>
    /// Writes ErrorCode, MyRank and then the Ranks list, in field order.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (myRank_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(MyRank);
      }
      ranks_.WriteTo(output, _repeated_ranks_codec);
    }

    /// <summary>
    /// Must mirror WriteTo term for term.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (myRank_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MyRank);
      }
      size += ranks_.CalculateSize(_repeated_ranks_codec);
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
            // MyRank is created on the first tag 18; later blocks merge into it.
            if (myRank_ == null) {
              myRank_ = new global::PUnion.UBWRank();
            }
            input.ReadMessage(myRank_);
            break;
          }
          case 26: {
            ranks_.AddEntriesFrom(input, _repeated_ranks_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds four scalars: int64 Mills, int32 Rank and Star, and bool Status.
  /// </summary>
  public sealed class STC_UnionBattle_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionBattle_MSG> _parser = new pb::MessageParser<STC_UnionBattle_MSG>(() => new STC_UnionBattle_MSG());

    public static pb::MessageParser<STC_UnionBattle_MSG> Parser { get { return _parser; } }

    public const int MillsFieldNumber = 1;
    private long mills_;
    public long Mills {
      get { return mills_; }
      set {
        mills_ = value;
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

    public const int StarFieldNumber = 3;
    private int star_;
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    public const int StatusFieldNumber = 4;
    private bool status_;
    public bool Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    /// <summary>
    /// Writes tags 8, 16, 24 and 32, each only for a non-default value; Status false is omitted.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Mills != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Mills);
      }
      if (Rank != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Rank);
      }
      if (Star != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Star);
      }
      if (Status != false) {
        output.WriteRawTag(32);
        output.WriteBool(Status);
      }
    }

    /// <summary>
    /// Mills = 1000, Rank = 3, Star = 0 and Status = true give (1 + 2) + (1 + 1) + 0 + (1 + 1) = 7.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Mills != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Mills);
      }
      if (Rank != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rank);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (Status != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Each scalar keeps the last value read for its tag.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Mills = input.ReadInt64();
            break;
          }
          case 16: {
            Rank = input.ReadInt32();
            break;
          }
          case 24: {
            Star = input.ReadInt32();
            break;
          }
          case 32: {
            Status = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int64 EndTime at field 1 and an int32 ErrorCode at field 2.
  /// </summary>
  public sealed class STC_UnionBox_Get_Conf_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionBox_Get_Conf_MSG> _parser = new pb::MessageParser<STC_UnionBox_Get_Conf_MSG>(() => new STC_UnionBox_Get_Conf_MSG());

    public static pb::MessageParser<STC_UnionBox_Get_Conf_MSG> Parser { get { return _parser; } }

    public const int EndTimeFieldNumber = 1;
    private long endTime_;
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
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

    /// <summary>
    /// EndTime 0 is not written, so a receiver reads 0 for both an unset and a zero EndTime.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (EndTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(EndTime);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
    }

    /// <summary>
    /// EndTime = 1000000 needs 20 bits, which is three varint bytes, giving 1 + 3 = 4 for that
    /// field.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 sets EndTime and tag 16 sets ErrorCode.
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
            ErrorCode = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode, int32 ExistStar and TotalStar, and a repeated UnionBoxMember list named
  /// Member.
  /// </summary>
  public sealed class STC_UnionBox_Open_UI_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionBox_Open_UI_MSG> _parser = new pb::MessageParser<STC_UnionBox_Open_UI_MSG>(() => new STC_UnionBox_Open_UI_MSG());

    public static pb::MessageParser<STC_UnionBox_Open_UI_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int ExistStarFieldNumber = 2;
    private int existStar_;
    public int ExistStar {
      get { return existStar_; }
      set {
        existStar_ = value;
      }
    }

    public const int MemberFieldNumber = 3;
    /// <summary>
    /// Tag 26 marks field 3; each occurrence is one UnionBoxMember.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.UnionBoxMember> _repeated_member_codec
        = pb::FieldCodec.ForMessage(26, global::PUnion.UnionBoxMember.Parser);
    private readonly pbc::RepeatedField<global::PUnion.UnionBoxMember> member_ = new pbc::RepeatedField<global::PUnion.UnionBoxMember>();
    public pbc::RepeatedField<global::PUnion.UnionBoxMember> Member {
      get { return member_; }
    }

    public const int TotalStarFieldNumber = 4;
    private int totalStar_;
    public int TotalStar {
      get { return totalStar_; }
      set {
        totalStar_ = value;
      }
    }

    /// <summary>
    /// The list sits between ExistStar (16) and TotalStar (32). Nothing here ties TotalStar to the
    /// entries' TotalStar values.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (ExistStar != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ExistStar);
      }
      member_.WriteTo(output, _repeated_member_codec);
      if (TotalStar != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TotalStar);
      }
    }

    /// <summary>
    /// A UnionBoxMember with MemberId 7 and TotalStar 2 has size 4, so each such entry adds 1 + 1 +
    /// 4 = 6.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (ExistStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExistStar);
      }
      size += member_.CalculateSize(_repeated_member_codec);
      if (TotalStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalStar);
      }
      return size;
    }

    /// <summary>
    /// Each tag 26 appends one entry; scalar tags keep the last value.
    /// </summary>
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
          case 16: {
            ExistStar = input.ReadInt32();
            break;
          }
          case 26: {
            member_.AddEntriesFrom(input, _repeated_member_codec);
            break;
          }
          case 32: {
            TotalStar = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode, an int64 LifeAskCD, a repeated UMember list and a single nested Union.
  /// </summary>
  public sealed class STC_UnionInfo_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionInfo_MSG> _parser = new pb::MessageParser<STC_UnionInfo_MSG>(() => new STC_UnionInfo_MSG());

    public static pb::MessageParser<STC_UnionInfo_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int LifeAskCDFieldNumber = 2;
    private long lifeAskCD_;
    public long LifeAskCD {
      get { return lifeAskCD_; }
      set {
        lifeAskCD_ = value;
      }
    }

    public const int MembersFieldNumber = 3;
    /// <summary>
    /// Tag 26 marks field 3, with each member parsed by UMember.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.UMember> _repeated_members_codec
        = pb::FieldCodec.ForMessage(26, global::PUnion.UMember.Parser);
    private readonly pbc::RepeatedField<global::PUnion.UMember> members_ = new pbc::RepeatedField<global::PUnion.UMember>();
    public pbc::RepeatedField<global::PUnion.UMember> Members {
      get { return members_; }
    }

    public const int UnionFieldNumber = 4;
    private global::PUnion.Union union_;
    public global::PUnion.Union Union {
      get { return union_; }
      // Stores the reference as given; null leaves the Union out.
      set {
        union_ = value;
      }
    }

    /// <summary>
    /// Writes in field order: 8, 16, every member as 26, then the Union as 34.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (LifeAskCD != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(LifeAskCD);
      }
      members_.WriteTo(output, _repeated_members_codec);
      if (union_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Union);
      }
    }

    /// <summary>
    /// Two empty UMember entries add 2 × (1 + 1 + 0) = 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (LifeAskCD != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LifeAskCD);
      }
      size += members_.CalculateSize(_repeated_members_codec);
      if (union_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Union);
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
          case 16: {
            LifeAskCD = input.ReadInt64();
            break;
          }
          case 26: {
            members_.AddEntriesFrom(input, _repeated_members_codec);
            break;
          }
          case 34: {
            // The Union is created on the first tag 34; later tag 34 blocks merge into it.
            if (union_ == null) {
              union_ = new global::PUnion.Union();
            }
            input.ReadMessage(union_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds only an int32 ErrorCode at field 1.
  /// </summary>
  public sealed class STC_UnionLogin_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionLogin_MSG> _parser = new pb::MessageParser<STC_UnionLogin_MSG>(() => new STC_UnionLogin_MSG());

    public static pb::MessageParser<STC_UnionLogin_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    /// <summary>
    /// Nothing is written when ErrorCode is 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 sets ErrorCode; everything else is skipped.
    /// </summary>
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
        }
      }
    }

  }

  /// <summary>
  /// Holds a single repeated Union list, UnionList, at field 1.
  /// </summary>
  public sealed class STC_UnionMember_Kicked_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionMember_Kicked_MSG> _parser = new pb::MessageParser<STC_UnionMember_Kicked_MSG>(() => new STC_UnionMember_Kicked_MSG());

    public static pb::MessageParser<STC_UnionMember_Kicked_MSG> Parser { get { return _parser; } }

    public const int UnionListFieldNumber = 1;
    /// <summary>
    /// Tag 10 marks field 1, length-delimited, unlike the tag 18 UnionList in STC_LeaveUnion_MSG.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.Union> _repeated_unionList_codec
        = pb::FieldCodec.ForMessage(10, global::PUnion.Union.Parser);
    private readonly pbc::RepeatedField<global::PUnion.Union> unionList_ = new pbc::RepeatedField<global::PUnion.Union>();
    public pbc::RepeatedField<global::PUnion.Union> UnionList {
      get { return unionList_; }
    }

    /// <summary>
    /// An empty list leaves the message with zero bytes.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      unionList_.WriteTo(output, _repeated_unionList_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += unionList_.CalculateSize(_repeated_unionList_codec);
      return size;
    }

    /// <summary>
    /// Each tag 10 appends one Union.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            unionList_.AddEntriesFrom(input, _repeated_unionList_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a single repeated UnionRank list, List, at field 1.
  /// </summary>
  public sealed class STC_UnionRank_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionRank_MSG> _parser = new pb::MessageParser<STC_UnionRank_MSG>(() => new STC_UnionRank_MSG());

    public static pb::MessageParser<STC_UnionRank_MSG> Parser { get { return _parser; } }

    public const int ListFieldNumber = 1;
    /// <summary>
    /// Tag 10 marks field 1, with each element parsed by UnionRank.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.UnionRank> _repeated_list_codec
        = pb::FieldCodec.ForMessage(10, global::PUnion.UnionRank.Parser);
    private readonly pbc::RepeatedField<global::PUnion.UnionRank> list_ = new pbc::RepeatedField<global::PUnion.UnionRank>();
    public pbc::RepeatedField<global::PUnion.UnionRank> List {
      get { return list_; }
    }

    /// <summary>
    /// Entries are written in list order, each with tag 10 and a length.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      list_.WriteTo(output, _repeated_list_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += list_.CalculateSize(_repeated_list_codec);
      return size;
    }

    /// <summary>
    /// Each tag 10 appends one UnionRank in input order.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            list_.AddEntriesFrom(input, _repeated_list_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int64 Currency, an int32 ErrorCode and a repeated USkill list, Skills.
  /// </summary>
  public sealed class STC_UnionSkillInfo_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionSkillInfo_MSG> _parser = new pb::MessageParser<STC_UnionSkillInfo_MSG>(() => new STC_UnionSkillInfo_MSG());

    public static pb::MessageParser<STC_UnionSkillInfo_MSG> Parser { get { return _parser; } }

    public const int CurrencyFieldNumber = 1;
    private long currency_;
    public long Currency {
      get { return currency_; }
      set {
        currency_ = value;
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

    public const int SkillsFieldNumber = 3;
    /// <summary>
    /// Tag 26 marks field 3, with each element parsed by USkill.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.USkill> _repeated_skills_codec
        = pb::FieldCodec.ForMessage(26, global::PUnion.USkill.Parser);
    private readonly pbc::RepeatedField<global::PUnion.USkill> skills_ = new pbc::RepeatedField<global::PUnion.USkill>();
    public pbc::RepeatedField<global::PUnion.USkill> Skills {
      get { return skills_; }
    }

    /// <summary>
    /// Writes Currency (8) and ErrorCode (16) when non-zero, then every skill (26).
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Currency != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Currency);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      skills_.WriteTo(output, _repeated_skills_codec);
    }

    /// <summary>
    /// Currency = 50 with no skills and ErrorCode 0 gives 1 + 1 = 2.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Currency != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Currency);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += skills_.CalculateSize(_repeated_skills_codec);
      return size;
    }

    /// <summary>
    /// Skills accumulate across tags and across repeated merges into one instance.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Currency = input.ReadInt64();
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 26: {
            skills_.AddEntriesFrom(input, _repeated_skills_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode at field 1 and a single USkill, Skill, at field 2.
  /// </summary>
  public sealed class STC_UnionSkillLevelup_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionSkillLevelup_MSG> _parser = new pb::MessageParser<STC_UnionSkillLevelup_MSG>(() => new STC_UnionSkillLevelup_MSG());

    public static pb::MessageParser<STC_UnionSkillLevelup_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int SkillFieldNumber = 2;
    private global::PUnion.USkill skill_;
    public global::PUnion.USkill Skill {
      get { return skill_; }
      // Stores the reference as given; null leaves Skill out.
      set {
        skill_ = value;
      }
    }

    /// <summary>
    /// Skill is written with tag 18, followed by its length and body.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (skill_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Skill);
      }
    }

    /// <summary>
    /// An empty USkill still adds 1 + 1 = 2.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (skill_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Skill);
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
            // Skill is created on the first tag 18 and merged into on later ones.
            if (skill_ == null) {
              skill_ = new global::PUnion.USkill();
            }
            input.ReadMessage(skill_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same layout as STC_UnionSkillLevelup_MSG: ErrorCode at 1 and a USkill at 2.
  /// </summary>
  public sealed class STC_UnionSkillReceive_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionSkillReceive_MSG> _parser = new pb::MessageParser<STC_UnionSkillReceive_MSG>(() => new STC_UnionSkillReceive_MSG());

    public static pb::MessageParser<STC_UnionSkillReceive_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int SkillFieldNumber = 2;
    private global::PUnion.USkill skill_;
    public global::PUnion.USkill Skill {
      get { return skill_; }
      set {
        skill_ = value;
      }
    }

    /// <summary>
    /// The output is byte-identical to STC_UnionSkillLevelup_MSG for equal values.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (skill_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Skill);
      }
    }

    /// <summary>
    /// Tag byte plus message size for Skill, if set.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (skill_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Skill);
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
            // Skill is created lazily and merges across repeated tag 18 blocks.
            if (skill_ == null) {
              skill_ = new global::PUnion.USkill();
            }
            input.ReadMessage(skill_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one int64, Currency, at field 1.
  /// </summary>
  public sealed class STC_Union_Bro_Currency_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Union_Bro_Currency_MSG> _parser = new pb::MessageParser<STC_Union_Bro_Currency_MSG>(() => new STC_Union_Bro_Currency_MSG());

    public static pb::MessageParser<STC_Union_Bro_Currency_MSG> Parser { get { return _parser; } }

    public const int CurrencyFieldNumber = 1;
    private long currency_;
    public long Currency {
      get { return currency_; }
      set {
        currency_ = value;
      }
    }

    /// <summary>
    /// Currency 0 is not written, so a zero balance sends an empty message.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Currency != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Currency);
      }
    }

    /// <summary>
    /// Currency = 1000000 takes three varint bytes, giving 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Currency != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Currency);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 sets Currency; others are skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Currency = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps one UMember, Mb, under field 1.
  /// </summary>
  public sealed class STC_Union_Bro_Member_Add_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Union_Bro_Member_Add_MSG> _parser = new pb::MessageParser<STC_Union_Bro_Member_Add_MSG>(() => new STC_Union_Bro_Member_Add_MSG());

    public static pb::MessageParser<STC_Union_Bro_Member_Add_MSG> Parser { get { return _parser; } }

    public const int MbFieldNumber = 1;
    private global::PUnion.UMember mb_;
    public global::PUnion.UMember Mb {
      get { return mb_; }
      // Stores the reference as given; null means nothing is written.
      set {
        mb_ = value;
      }
    }

    /// <summary>
    /// Writes tag 10, Mb's size, then Mb's fields.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (mb_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Mb);
      }
    }

    /// <summary>
    /// A UMember with only UserId = 5 has size 2, so this totals 1 + 1 + 2 = 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (mb_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mb);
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
            // Mb is created on the first tag 10 and merged into on later ones.
            if (mb_ == null) {
              mb_ = new global::PUnion.UMember();
            }
            input.ReadMessage(mb_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one int64, MemberId, at field 1.
  /// </summary>
  public sealed class STC_Union_Bro_Member_Remove_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Union_Bro_Member_Remove_MSG> _parser = new pb::MessageParser<STC_Union_Bro_Member_Remove_MSG>(() => new STC_Union_Bro_Member_Remove_MSG());

    public static pb::MessageParser<STC_Union_Bro_Member_Remove_MSG> Parser { get { return _parser; } }

    public const int MemberIdFieldNumber = 1;
    private long memberId_;
    public long MemberId {
      get { return memberId_; }
      set {
        memberId_ = value;
      }
    }

    /// <summary>
    /// MemberId 0 writes nothing.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (MemberId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(MemberId);
      }
    }

    /// <summary>
    /// Tag byte plus the varint size of MemberId.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MemberId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MemberId);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 sets MemberId; others are skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MemberId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same layout as STC_Union_Bro_Member_Add_MSG: one UMember, Mb, under field 1.
  /// </summary>
  public sealed class STC_Union_Bro_Member_Update_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Union_Bro_Member_Update_MSG> _parser = new pb::MessageParser<STC_Union_Bro_Member_Update_MSG>(() => new STC_Union_Bro_Member_Update_MSG());

    public static pb::MessageParser<STC_Union_Bro_Member_Update_MSG> Parser { get { return _parser; } }

    public const int MbFieldNumber = 1;
    private global::PUnion.UMember mb_;
    public global::PUnion.UMember Mb {
      get { return mb_; }
      set {
        mb_ = value;
      }
    }

    /// <summary>
    /// The bytes are identical to the Add message for an equal Mb.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (mb_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Mb);
      }
    }

    /// <summary>
    /// Returns 0 when Mb is null.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (mb_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mb);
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
            // Mb is created lazily; repeated blocks merge into it.
            if (mb_ == null) {
              mb_ = new global::PUnion.UMember();
            }
            input.ReadMessage(mb_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps one USkill, Skill, under field 1.
  /// </summary>
  public sealed class STC_Union_Bro_Skill_Levelup_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Union_Bro_Skill_Levelup_MSG> _parser = new pb::MessageParser<STC_Union_Bro_Skill_Levelup_MSG>(() => new STC_Union_Bro_Skill_Levelup_MSG());

    public static pb::MessageParser<STC_Union_Bro_Skill_Levelup_MSG> Parser { get { return _parser; } }

    public const int SkillFieldNumber = 1;
    private global::PUnion.USkill skill_;
    public global::PUnion.USkill Skill {
      get { return skill_; }
      set {
        skill_ = value;
      }
    }

    /// <summary>
    /// Skill goes out with tag 10 here, not the tag 18 used in STC_UnionSkillLevelup_MSG.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (skill_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Skill);
      }
    }

    /// <summary>
    /// Tag byte plus ComputeMessageSize of Skill.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (skill_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Skill);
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
            // Skill is created on the first tag 10 and merged into on later ones.
            if (skill_ == null) {
              skill_ = new global::PUnion.USkill();
            }
            input.ReadMessage(skill_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries a UnionInfo plus LeaderId, Score, SkillLv and WeeklyHelp. Union holds the same five
  /// values under field numbers 5, 6, 9, 10 and 11, so the two are not byte-compatible.
  /// </summary>
  public sealed class STC_Union_Bro_Update_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Union_Bro_Update_MSG> _parser = new pb::MessageParser<STC_Union_Bro_Update_MSG>(() => new STC_Union_Bro_Update_MSG());

    public static pb::MessageParser<STC_Union_Bro_Update_MSG> Parser { get { return _parser; } }

    public const int InfoFieldNumber = 1;
    private global::PUnion.UnionInfo info_;
    public global::PUnion.UnionInfo Info {
      get { return info_; }
      // Stores the reference as given; null leaves Info out.
      set {
        info_ = value;
      }
    }

    public const int LeaderIdFieldNumber = 2;
    private string leaderId_ = "";
    public string LeaderId {
      get { return leaderId_; }
      set {
        leaderId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ScoreFieldNumber = 3;
    private int score_;
    public int Score {
      get { return score_; }
      set {
        score_ = value;
      }
    }

    public const int SkillLvFieldNumber = 4;
    private int skillLv_;
    public int SkillLv {
      get { return skillLv_; }
      set {
        skillLv_ = value;
      }
    }

    public const int WeeklyHelpFieldNumber = 5;
    private int weeklyHelp_;
    public int WeeklyHelp {
      get { return weeklyHelp_; }
      set {
        weeklyHelp_ = value;
      }
    }

    /// <summary>
    /// Writes tags 10, 18, 24, 32 and 40 for fields 1 to 5, skipping defaults.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (info_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Info);
      }
      if (LeaderId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(LeaderId);
      }
      if (Score != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Score);
      }
      if (SkillLv != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(SkillLv);
      }
      if (WeeklyHelp != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(WeeklyHelp);
      }
    }

    /// <summary>
    /// Info with only Open = 1 (size 2) and Score = 10 give (1 + 1 + 2) + (1 + 1) = 6.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (info_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
      }
      if (LeaderId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LeaderId);
      }
      if (Score != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
      }
      if (SkillLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillLv);
      }
      if (WeeklyHelp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WeeklyHelp);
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
            // Info is created on the first tag 10; later occurrences merge into it.
            if (info_ == null) {
              info_ = new global::PUnion.UnionInfo();
            }
            input.ReadMessage(info_);
            break;
          }
          case 18: {
            LeaderId = input.ReadString();
            break;
          }
          case 24: {
            Score = input.ReadInt32();
            break;
          }
          case 32: {
            SkillLv = input.ReadInt32();
            break;
          }
          case 40: {
            WeeklyHelp = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps one HelpInfo under field 1.
  /// </summary>
  public sealed class STC_UserLive_Add_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UserLive_Add_MSG> _parser = new pb::MessageParser<STC_UserLive_Add_MSG>(() => new STC_UserLive_Add_MSG());

    public static pb::MessageParser<STC_UserLive_Add_MSG> Parser { get { return _parser; } }

    public const int HelpInfoFieldNumber = 1;
    private global::PUnion.HelpInfo helpInfo_;
    public global::PUnion.HelpInfo HelpInfo {
      get { return helpInfo_; }
      // Stores the reference as given; null means absent.
      set {
        helpInfo_ = value;
      }
    }

    /// <summary>
    /// Writes tag 10, the HelpInfo length, then its strings.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (helpInfo_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(HelpInfo);
      }
    }

    /// <summary>
    /// A HelpInfo with Key "k" only has size 3, so this totals 1 + 1 + 3 = 5.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (helpInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HelpInfo);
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
            // HelpInfo is created lazily; repeated tag 10 blocks merge into it.
            if (helpInfo_ == null) {
              helpInfo_ = new global::PUnion.HelpInfo();
            }
            input.ReadMessage(helpInfo_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds ErrorCode, plus two repeated string lists: ErrorKeys (field 2) and Keys (field 3).
  /// </summary>
  public sealed class STC_UserLive_Confirm_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UserLive_Confirm_MSG> _parser = new pb::MessageParser<STC_UserLive_Confirm_MSG>(() => new STC_UserLive_Confirm_MSG());

    public static pb::MessageParser<STC_UserLive_Confirm_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int ErrorKeysFieldNumber = 2;
    /// <summary>
    /// Tag 18 marks field 2; each string carries its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_errorKeys_codec
        = pb::FieldCodec.ForString(18);
    private readonly pbc::RepeatedField<string> errorKeys_ = new pbc::RepeatedField<string>();
    public pbc::RepeatedField<string> ErrorKeys {
      get { return errorKeys_; }
    }

    public const int KeysFieldNumber = 3;
    /// <summary>
    /// Tag 26 marks field 3; strings are never packed.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_keys_codec
        = pb::FieldCodec.ForString(26);
    private readonly pbc::RepeatedField<string> keys_ = new pbc::RepeatedField<string>();
    public pbc::RepeatedField<string> Keys {
      get { return keys_; }
    }

    /// <summary>
    /// All of ErrorKeys is written before any of Keys, but a reader places each string by its tag,
    /// not by position.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      errorKeys_.WriteTo(output, _repeated_errorKeys_codec);
      keys_.WriteTo(output, _repeated_keys_codec);
    }

    /// <summary>
    /// Adds ErrorCode, then each list's tags, lengths and UTF-8 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += errorKeys_.CalculateSize(_repeated_errorKeys_codec);
      size += keys_.CalculateSize(_repeated_keys_codec);
      return size;
    }

    /// <summary>
    /// Strings append to their own list by tag; nothing links the two lists or removes duplicates.
    /// </summary>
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
            errorKeys_.AddEntriesFrom(input, _repeated_errorKeys_codec);
            break;
          }
          case 26: {
            keys_.AddEntriesFrom(input, _repeated_keys_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a single repeated HelpInfo list, HelpList, at field 1.
  /// </summary>
  public sealed class STC_UserLive_Init_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UserLive_Init_MSG> _parser = new pb::MessageParser<STC_UserLive_Init_MSG>(() => new STC_UserLive_Init_MSG());

    public static pb::MessageParser<STC_UserLive_Init_MSG> Parser { get { return _parser; } }

    public const int HelpListFieldNumber = 1;
    /// <summary>
    /// Tag 10 marks field 1, with each element parsed by HelpInfo.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.HelpInfo> _repeated_helpList_codec
        = pb::FieldCodec.ForMessage(10, global::PUnion.HelpInfo.Parser);
    private readonly pbc::RepeatedField<global::PUnion.HelpInfo> helpList_ = new pbc::RepeatedField<global::PUnion.HelpInfo>();
    public pbc::RepeatedField<global::PUnion.HelpInfo> HelpList {
      get { return helpList_; }
    }

    /// <summary>
    /// An empty HelpList writes nothing.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      helpList_.WriteTo(output, _repeated_helpList_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += helpList_.CalculateSize(_repeated_helpList_codec);
      return size;
    }

    /// <summary>
    /// Each tag 10 appends one HelpInfo.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            helpList_.AddEntriesFrom(input, _repeated_helpList_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a repeated USkill list at field 1 and an int32 State at field 2.
  /// </summary>
  public sealed class STC_User_UnionSkill_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_User_UnionSkill_MSG> _parser = new pb::MessageParser<STC_User_UnionSkill_MSG>(() => new STC_User_UnionSkill_MSG());

    public static pb::MessageParser<STC_User_UnionSkill_MSG> Parser { get { return _parser; } }

    public const int SkillsFieldNumber = 1;
    /// <summary>
    /// Tag 10 marks field 1, length-delimited.
    /// </summary>
    private static readonly pb::FieldCodec<global::PUnion.USkill> _repeated_skills_codec
        = pb::FieldCodec.ForMessage(10, global::PUnion.USkill.Parser);
    private readonly pbc::RepeatedField<global::PUnion.USkill> skills_ = new pbc::RepeatedField<global::PUnion.USkill>();
    public pbc::RepeatedField<global::PUnion.USkill> Skills {
      get { return skills_; }
    }

    public const int StateFieldNumber = 2;
    private int state_;
    public int State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>
    /// Writes the list first, then State when it is non-zero.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      skills_.WriteTo(output, _repeated_skills_codec);
      if (State != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(State);
      }
    }

    /// <summary>
    /// State = 1 adds 2 on top of the list's size.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      size += skills_.CalculateSize(_repeated_skills_codec);
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(State);
      }
      return size;
    }

    /// <summary>
    /// Skills accumulate on each tag 10; State keeps the last tag 16.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            skills_.AddEntriesFrom(input, _repeated_skills_codec);
            break;
          }
          case 16: {
            State = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int64 Id, a string Name and int32 Rank and Star, at fields 1 to 4.
  /// </summary>
  public sealed class UBURank : pb::IMessage {
    private static readonly pb::MessageParser<UBURank> _parser = new pb::MessageParser<UBURank>(() => new UBURank());

    public static pb::MessageParser<UBURank> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private long id_;
    public long Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int NameFieldNumber = 2;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        // Null is rejected; an empty Name is simply left off the wire.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RankFieldNumber = 3;
    private int rank_;
    public int Rank {
      get { return rank_; }
      set {
        rank_ = value;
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

    /// <summary>
    /// Writes tags 8, 18, 24 and 32 in order, each only for a non-default value.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Id);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (Rank != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Rank);
      }
      if (Star != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Star);
      }
    }

    /// <summary>
    /// Id 42, Name "x", Rank 1 and Star 3 give 2 + 3 + 2 + 2 = 9.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Id != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Rank != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rank);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      return size;
    }

    /// <summary>
    /// A missing field leaves its default; Rank 0 and an absent Rank read the same.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt64();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 24: {
            Rank = input.ReadInt32();
            break;
          }
          case 32: {
            Star = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds Icon, Id, two repeated int32 lists (ItemIds and ItemNums), Name, Rank and Star, at
  /// fields 1 to 7.
  /// </summary>
  public sealed class UBWRank : pb::IMessage {
    private static readonly pb::MessageParser<UBWRank> _parser = new pb::MessageParser<UBWRank>(() => new UBWRank());

    public static pb::MessageParser<UBWRank> Parser { get { return _parser; } }

    public const int IconFieldNumber = 1;
    private string icon_ = "";
    public string Icon {
      get { return icon_; }
      set {
        icon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IdFieldNumber = 2;
    private long id_;
    public long Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int ItemIdsFieldNumber = 3;
    /// <summary>
    /// ForInt32(26) uses wire type 2, so ItemIds is written packed: one tag 26, one length, then
    /// every value as a varint.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_itemIds_codec
        = pb::FieldCodec.ForInt32(26);
    private readonly pbc::RepeatedField<int> itemIds_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> ItemIds {
      get { return itemIds_; }
    }

    public const int ItemNumsFieldNumber = 4;
    /// <summary>
    /// ForInt32(34) packs ItemNums the same way, under field 4.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_itemNums_codec
        = pb::FieldCodec.ForInt32(34);
    private readonly pbc::RepeatedField<int> itemNums_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> ItemNums {
      get { return itemNums_; }
    }

    public const int NameFieldNumber = 5;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RankFieldNumber = 6;
    private int rank_;
    public int Rank {
      get { return rank_; }
      set {
        rank_ = value;
      }
    }

    public const int StarFieldNumber = 7;
    private int star_;
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Icon.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Icon);
      }
      if (Id != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Id);
      }
      // ItemIds and ItemNums are each written as one packed block, and an empty list writes no tag
      // at all. Their lengths are not checked against each other.
      itemIds_.WriteTo(output, _repeated_itemIds_codec);
      itemNums_.WriteTo(output, _repeated_itemNums_codec);
      if (Name.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Name);
      }
      if (Rank != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Rank);
      }
      if (Star != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Star);
      }
    }

    /// <summary>
    /// ItemIds [1, 300] packs to 1 + 2 = 3 value bytes, so with tag and length it adds 1 + 1 + 3 =
    /// 5.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Icon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon);
      }
      if (Id != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      size += itemIds_.CalculateSize(_repeated_itemIds_codec);
      size += itemNums_.CalculateSize(_repeated_itemNums_codec);
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Rank != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rank);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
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
            Icon = input.ReadString();
            break;
          }
          case 16: {
            Id = input.ReadInt64();
            break;
          }
          // Accepts both forms: 26 is a packed block read in full, while 24 is a single unpacked
          // varint appended on its own. Either layout decodes to the same list.
          case 26:
          case 24: {
            itemIds_.AddEntriesFrom(input, _repeated_itemIds_codec);
            break;
          }
          // 34 is packed and 32 is unpacked, and both add to ItemNums.
          case 34:
          case 32: {
            itemNums_.AddEntriesFrom(input, _repeated_itemNums_codec);
            break;
          }
          case 42: {
            Name = input.ReadString();
            break;
          }
          case 48: {
            Rank = input.ReadInt32();
            break;
          }
          case 56: {
            Star = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int32 Help, string Level and Name, and an int64 UserId, at fields 1 to 4.
  /// </summary>
  public sealed class UMember : pb::IMessage {
    private static readonly pb::MessageParser<UMember> _parser = new pb::MessageParser<UMember>(() => new UMember());

    public static pb::MessageParser<UMember> Parser { get { return _parser; } }

    public const int HelpFieldNumber = 1;
    private int help_;
    public int Help {
      get { return help_; }
      set {
        help_ = value;
      }
    }

    public const int LevelFieldNumber = 2;
    private string level_ = "";
    public string Level {
      get { return level_; }
      set {
        // Level is a string, so a numeric level must be turned into text before it is set.
        level_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int NameFieldNumber = 3;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UserIdFieldNumber = 4;
    private long userId_;
    public long UserId {
      get { return userId_; }
      set {
        userId_ = value;
      }
    }

    /// <summary>
    /// Writes tags 8, 18, 26 and 32 in order, skipping defaults.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Help != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Help);
      }
      if (Level.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Level);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Name);
      }
      if (UserId != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(UserId);
      }
    }

    /// <summary>
    /// Help 0, Level "10", Name "" and UserId 5 give 0 + 4 + 0 + 2 = 6.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Help != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Help);
      }
      if (Level.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Level);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (UserId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UserId);
      }
      return size;
    }

    /// <summary>
    /// Each scalar keeps the last value read for its tag.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Help = input.ReadInt32();
            break;
          }
          case 18: {
            Level = input.ReadString();
            break;
          }
          case 26: {
            Name = input.ReadString();
            break;
          }
          case 32: {
            UserId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Describes a skill across 15 fields, including an enum BuffId, strings Desc, Icon and Name,
  /// int64 CostNum, EffectMills and ReceiveMills, and three packed int32 lists.
  /// </summary>
  public sealed class USkill : pb::IMessage {
    private static readonly pb::MessageParser<USkill> _parser = new pb::MessageParser<USkill>(() => new USkill());

    public static pb::MessageParser<USkill> Parser { get { return _parser; } }

    public const int BuffIdFieldNumber = 1;
    /// <summary>
    /// Starts at the enum's zero value, which WriteTo treats as unset.
    /// </summary>
    private global::PFeatures.ActivityBuffId buffId_ = 0;
    public global::PFeatures.ActivityBuffId BuffId {
      get { return buffId_; }
      set {
        buffId_ = value;
      }
    }

    public const int CdFieldNumber = 2;
    private int cd_;
    public int Cd {
      get { return cd_; }
      set {
        cd_ = value;
      }
    }

    public const int CostIdFieldNumber = 3;
    private int costId_;
    public int CostId {
      get { return costId_; }
      set {
        costId_ = value;
      }
    }

    public const int CostNumFieldNumber = 4;
    private long costNum_;
    public long CostNum {
      get { return costNum_; }
      set {
        costNum_ = value;
      }
    }

    public const int DelayFieldNumber = 5;
    private int delay_;
    public int Delay {
      get { return delay_; }
      set {
        delay_ = value;
      }
    }

    public const int DescFieldNumber = 6;
    private string desc_ = "";
    public string Desc {
      get { return desc_; }
      set {
        desc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int EffectKFieldNumber = 7;
    /// <summary>
    /// ForInt32(58) is field 7 with wire type 2, so EffectK is packed.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_effectK_codec
        = pb::FieldCodec.ForInt32(58);
    private readonly pbc::RepeatedField<int> effectK_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> EffectK {
      get { return effectK_; }
    }

    public const int EffectMillsFieldNumber = 8;
    private long effectMills_;
    public long EffectMills {
      get { return effectMills_; }
      set {
        effectMills_ = value;
      }
    }

    public const int EffectNextVFieldNumber = 9;
    /// <summary>
    /// Field 9, packed under tag 74.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_effectNextV_codec
        = pb::FieldCodec.ForInt32(74);
    private readonly pbc::RepeatedField<int> effectNextV_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> EffectNextV {
      get { return effectNextV_; }
    }

    public const int EffectVFieldNumber = 10;
    /// <summary>
    /// Field 10, packed under tag 82.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_effectV_codec
        = pb::FieldCodec.ForInt32(82);
    private readonly pbc::RepeatedField<int> effectV_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> EffectV {
      get { return effectV_; }
    }

    public const int IconFieldNumber = 11;
    private string icon_ = "";
    public string Icon {
      get { return icon_; }
      set {
        icon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IdFieldNumber = 12;
    private int id_;
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int LevelFieldNumber = 13;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int NameFieldNumber = 14;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ReceiveMillsFieldNumber = 15;
    private long receiveMills_;
    public long ReceiveMills {
      get { return receiveMills_; }
      set {
        receiveMills_ = value;
      }
    }

    /// <summary>
    /// Writes fifteen fields in number order. Tags climb from 8 to 120 and all stay single bytes
    /// because every field number is at most 15.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (BuffId != 0) {
        output.WriteRawTag(8);
        // The enum is cast to int and written as an int32 varint.
        output.WriteEnum((int) BuffId);
      }
      if (Cd != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Cd);
      }
      if (CostId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CostId);
      }
      if (CostNum != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(CostNum);
      }
      if (Delay != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Delay);
      }
      if (Desc.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Desc);
      }
      effectK_.WriteTo(output, _repeated_effectK_codec);
      if (EffectMills != 0L) {
        output.WriteRawTag(64);
        output.WriteInt64(EffectMills);
      }
      effectNextV_.WriteTo(output, _repeated_effectNextV_codec);
      effectV_.WriteTo(output, _repeated_effectV_codec);
      if (Icon.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(Icon);
      }
      if (Id != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(Id);
      }
      if (Level != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(Level);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(Name);
      }
      if (ReceiveMills != 0L) {
        output.WriteRawTag(120);
        output.WriteInt64(ReceiveMills);
      }
    }

    /// <summary>
    /// The three lists each add one tag, one length and their packed varints; EffectV [5, 10] adds
    /// 1 + 1 + 2 = 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (BuffId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) BuffId);
      }
      if (Cd != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cd);
      }
      if (CostId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CostId);
      }
      if (CostNum != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CostNum);
      }
      if (Delay != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Delay);
      }
      if (Desc.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Desc);
      }
      size += effectK_.CalculateSize(_repeated_effectK_codec);
      if (EffectMills != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EffectMills);
      }
      size += effectNextV_.CalculateSize(_repeated_effectNextV_codec);
      size += effectV_.CalculateSize(_repeated_effectV_codec);
      if (Icon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (ReceiveMills != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ReceiveMills);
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
            // The backing field is set directly through a cast. A C# enum cast does not validate,
            // so a number with no named member is still stored and written back unchanged.
            buffId_ = (global::PFeatures.ActivityBuffId) input.ReadEnum();
            break;
          }
          case 16: {
            Cd = input.ReadInt32();
            break;
          }
          case 24: {
            CostId = input.ReadInt32();
            break;
          }
          case 32: {
            CostNum = input.ReadInt64();
            break;
          }
          case 40: {
            Delay = input.ReadInt32();
            break;
          }
          case 50: {
            Desc = input.ReadString();
            break;
          }
          // 58 is the packed form of field 7 and 56 the unpacked one; both add to EffectK.
          case 58:
          case 56: {
            effectK_.AddEntriesFrom(input, _repeated_effectK_codec);
            break;
          }
          case 64: {
            EffectMills = input.ReadInt64();
            break;
          }
          // 74 is packed and 72 unpacked; both add to EffectNextV.
          case 74:
          case 72: {
            effectNextV_.AddEntriesFrom(input, _repeated_effectNextV_codec);
            break;
          }
          // 82 is packed and 80 unpacked; both add to EffectV.
          case 82:
          case 80: {
            effectV_.AddEntriesFrom(input, _repeated_effectV_codec);
            break;
          }
          case 90: {
            Icon = input.ReadString();
            break;
          }
          case 96: {
            Id = input.ReadInt32();
            break;
          }
          case 104: {
            Level = input.ReadInt32();
            break;
          }
          case 114: {
            Name = input.ReadString();
            break;
          }
          case 120: {
            ReceiveMills = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Describes one entry in eleven fields, including a nested UnionInfo at field 5. It is used
  /// singly in STC_JoinUnion_MSG and STC_UnionInfo_MSG and as list elements in several other
  /// messages.
  /// </summary>
  public sealed class Union : pb::IMessage {
    private static readonly pb::MessageParser<Union> _parser = new pb::MessageParser<Union>(() => new Union());

    public static pb::MessageParser<Union> Parser { get { return _parser; } }

    public const int CityFieldNumber = 1;
    private int city_;
    public int City {
      get { return city_; }
      set {
        city_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public const int IconFieldNumber = 3;
    private string icon_ = "";
    public string Icon {
      get { return icon_; }
      set {
        icon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IdFieldNumber = 4;
    private long id_;
    public long Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int InfoFieldNumber = 5;
    private global::PUnion.UnionInfo info_;
    public global::PUnion.UnionInfo Info {
      get { return info_; }
      // Stores the reference as given; null leaves Info out.
      set {
        info_ = value;
      }
    }

    public const int LeaderIdFieldNumber = 6;
    private string leaderId_ = "";
    public string LeaderId {
      get { return leaderId_; }
      set {
        leaderId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int NameFieldNumber = 7;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ProvinceFieldNumber = 8;
    private int province_;
    public int Province {
      get { return province_; }
      set {
        province_ = value;
      }
    }

    public const int ScoreFieldNumber = 9;
    private int score_;
    public int Score {
      get { return score_; }
      set {
        score_ = value;
      }
    }

    public const int SkillLvFieldNumber = 10;
    private int skillLv_;
    public int SkillLv {
      get { return skillLv_; }
      set {
        skillLv_ = value;
      }
    }

    public const int WeeklyHelpFieldNumber = 11;
    private int weeklyHelp_;
    public int WeeklyHelp {
      get { return weeklyHelp_; }
      set {
        weeklyHelp_ = value;
      }
    }

    /// <summary>
    /// Writes tags 8 to 88 for fields 1 to 11, with Info as the length-delimited tag 42.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (City != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(City);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
      if (Icon.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Icon);
      }
      if (Id != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Id);
      }
      if (info_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Info);
      }
      if (LeaderId.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(LeaderId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(Name);
      }
      if (Province != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(Province);
      }
      if (Score != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(Score);
      }
      if (SkillLv != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(SkillLv);
      }
      if (WeeklyHelp != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(WeeklyHelp);
      }
    }

    /// <summary>
    /// City 3, Id 1000 and Name "ab" give (1 + 1) + (1 + 2) + (1 + 1 + 2) = 9.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (City != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(City);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Icon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon);
      }
      if (Id != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      if (info_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
      }
      if (LeaderId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LeaderId);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Province != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Province);
      }
      if (Score != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
      }
      if (SkillLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillLv);
      }
      if (WeeklyHelp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WeeklyHelp);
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
            City = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
          case 26: {
            Icon = input.ReadString();
            break;
          }
          case 32: {
            Id = input.ReadInt64();
            break;
          }
          case 42: {
            // Info is created on the first tag 42; later tag 42 blocks merge into it.
            if (info_ == null) {
              info_ = new global::PUnion.UnionInfo();
            }
            input.ReadMessage(info_);
            break;
          }
          case 50: {
            LeaderId = input.ReadString();
            break;
          }
          case 58: {
            Name = input.ReadString();
            break;
          }
          case 64: {
            Province = input.ReadInt32();
            break;
          }
          case 72: {
            Score = input.ReadInt32();
            break;
          }
          case 80: {
            SkillLv = input.ReadInt32();
            break;
          }
          case 88: {
            WeeklyHelp = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int64 MemberId and an int32 TotalStar, used as list elements in
  /// STC_UnionBox_Open_UI_MSG.
  /// </summary>
  public sealed class UnionBoxMember : pb::IMessage {
    private static readonly pb::MessageParser<UnionBoxMember> _parser = new pb::MessageParser<UnionBoxMember>(() => new UnionBoxMember());

    public static pb::MessageParser<UnionBoxMember> Parser { get { return _parser; } }

    public const int MemberIdFieldNumber = 1;
    private long memberId_;
    public long MemberId {
      get { return memberId_; }
      set {
        memberId_ = value;
      }
    }

    public const int TotalStarFieldNumber = 2;
    private int totalStar_;
    public int TotalStar {
      get { return totalStar_; }
      set {
        totalStar_ = value;
      }
    }

    /// <summary>
    /// Each value is written only when non-zero.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (MemberId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(MemberId);
      }
      if (TotalStar != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TotalStar);
      }
    }

    /// <summary>
    /// MemberId 7 and TotalStar 2 give 2 + 2 = 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MemberId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MemberId);
      }
      if (TotalStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalStar);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 sets MemberId and tag 16 sets TotalStar.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MemberId = input.ReadInt64();
            break;
          }
          case 16: {
            TotalStar = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a string Desc and int32 LvMin and Open, nested inside Union, CTS_CreateUnion_MSG and
  /// several other messages.
  /// </summary>
  public sealed class UnionInfo : pb::IMessage {
    private static readonly pb::MessageParser<UnionInfo> _parser = new pb::MessageParser<UnionInfo>(() => new UnionInfo());

    public static pb::MessageParser<UnionInfo> Parser { get { return _parser; } }

    public const int DescFieldNumber = 1;
    private string desc_ = "";
    public string Desc {
      get { return desc_; }
      set {
        desc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LvMinFieldNumber = 2;
    private int lvMin_;
    public int LvMin {
      get { return lvMin_; }
      set {
        lvMin_ = value;
      }
    }

    public const int OpenFieldNumber = 3;
    private int open_;
    /// <summary>
    /// Open is an int32, not a bool, so any non-zero value is written and read back as that number.
    /// </summary>
    public int Open {
      get { return open_; }
      set {
        open_ = value;
      }
    }

    /// <summary>
    /// Writes tags 10, 16 and 24, skipping defaults.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Desc.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Desc);
      }
      if (LvMin != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(LvMin);
      }
      if (Open != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Open);
      }
    }

    /// <summary>
    /// Desc "hi", LvMin 5 and Open 1 give 4 + 2 + 2 = 8; the parent adds its tag and a length byte.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Desc.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Desc);
      }
      if (LvMin != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LvMin);
      }
      if (Open != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Open);
      }
      return size;
    }

    /// <summary>
    /// Inside a parent, this loop stops at the nested length limit.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Desc = input.ReadString();
            break;
          }
          case 16: {
            LvMin = input.ReadInt32();
            break;
          }
          case 24: {
            Open = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Shares City, Icon, Id, Name and Province with Union but numbers them 1 to 5 instead of Union's
  /// 1, 3, 4, 7 and 8, so parsing its bytes as a Union would skip or misplace most of them.
  /// </summary>
  public sealed class UnionRank : pb::IMessage {
    private static readonly pb::MessageParser<UnionRank> _parser = new pb::MessageParser<UnionRank>(() => new UnionRank());

    public static pb::MessageParser<UnionRank> Parser { get { return _parser; } }

    public const int CityFieldNumber = 1;
    private int city_;
    public int City {
      get { return city_; }
      set {
        city_ = value;
      }
    }

    public const int IconFieldNumber = 2;
    private string icon_ = "";
    public string Icon {
      get { return icon_; }
      set {
        icon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IdFieldNumber = 3;
    private long id_;
    public long Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int NameFieldNumber = 4;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ProvinceFieldNumber = 5;
    private int province_;
    public int Province {
      get { return province_; }
      set {
        province_ = value;
      }
    }

    public const int RankFieldNumber = 6;
    private int rank_;
    public int Rank {
      get { return rank_; }
      set {
        rank_ = value;
      }
    }

    public const int StarFieldNumber = 7;
    private int star_;
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    /// <summary>
    /// Writes tags 8, 18, 24, 34, 40, 48 and 56 for fields 1 to 7.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (City != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(City);
      }
      if (Icon.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Icon);
      }
      if (Id != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Id);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Name);
      }
      if (Province != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Province);
      }
      if (Rank != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Rank);
      }
      if (Star != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Star);
      }
    }

    /// <summary>
    /// Rank 1 and Star 2 alone give 2 + 2 = 4.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (City != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(City);
      }
      if (Icon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon);
      }
      if (Id != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Province != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Province);
      }
      if (Rank != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rank);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      return size;
    }

    /// <summary>
    /// Each scalar keeps the last value read for its tag; unknown tags are skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            City = input.ReadInt32();
            break;
          }
          case 18: {
            Icon = input.ReadString();
            break;
          }
          case 24: {
            Id = input.ReadInt64();
            break;
          }
          case 34: {
            Name = input.ReadString();
            break;
          }
          case 40: {
            Province = input.ReadInt32();
            break;
          }
          case 48: {
            Rank = input.ReadInt32();
            break;
          }
          case 56: {
            Star = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
