/*
 * Defines the mail messages in the Protocol Buffers binary format. The CTS_ classes carry at most
 * a single int or mail id string. The STC_ classes pair an error code with mails, one mail or
 * lists of PDef.DItem. Every class follows the same cycle: Parser creates an empty instance,
 * MergeFrom reads tagged fields until ReadTag returns 0, WriteTo emits non-default fields in
 * ascending field number, and CalculateSize must count exactly what WriteTo emits. MailItem is the
 * shared record, nested as a list in STC_MailList_MSG and STC_Mail_Onekey_MSG and as one optional
 * message in STC_Mail_Pick_MSG and STC_Mail_Read_MSG, and it nests MailAward in turn.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PMail {

  #region Messages
  /// <summary>
  /// Carries one int32 at field 1; when the value is 0, the whole message encodes to zero bytes.
  /// </summary>
  public sealed class CTS_MailList_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_MailList_MSG> _parser = new pb::MessageParser<CTS_MailList_MSG>(() => new CTS_MailList_MSG());

    public static pb::MessageParser<CTS_MailList_MSG> Parser { get { return _parser; } }

    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the default and is skipped; tag 8 is (1 << 3) | 0, field 1 with the varint wire
      // type.
      if (NotNull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // Counts exactly what WriteTo writes: one tag byte plus the varint, so 300, which needs
        // two varint bytes, gives 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped, so extra fields in the input leave this instance
            // unchanged.
            input.SkipLastField();
            break;
          case 8: {
            // A repeated tag 8 overwrites, so the last value in the input wins.
            NotNull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed class CTS_Mail_Onekey_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Mail_Onekey_MSG> _parser = new pb::MessageParser<CTS_Mail_Onekey_MSG>(() => new CTS_Mail_Onekey_MSG());

    public static pb::MessageParser<CTS_Mail_Onekey_MSG> Parser { get { return _parser; } }

    public const int NotnullFieldNumber = 1;
    private int notnull_;
    public int Notnull {
      get { return notnull_; }
      set {
        notnull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Uses the same field 1, tag 8 varint layout as CTS_MailList_MSG, so equal values give
      // identical bytes and the bytes alone cannot tell the two messages apart.
      if (Notnull != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Notnull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Notnull != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Notnull);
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
            Notnull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one mail id string at field 1; CTS_Mail_Read_MSG and CTS_Mail_Remove_MSG below use the
  /// identical layout.
  /// </summary>
  public sealed class CTS_Mail_Pick_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Mail_Pick_MSG> _parser = new pb::MessageParser<CTS_Mail_Pick_MSG>(() => new CTS_Mail_Pick_MSG());

    public static pb::MessageParser<CTS_Mail_Pick_MSG> Parser { get { return _parser; } }

    public const int MailIdFieldNumber = 1;
    /// <summary>
    /// Starts empty rather than null, and the setter's CheckNotNull throws ArgumentNullException on
    /// null, so the Length tests below never meet a null.
    /// </summary>
    private string mailId_ = "";
    public string MailId {
      get { return mailId_; }
      set {
        mailId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // An empty id is omitted and parses back as empty, so an empty id and an absent one look the
      // same to the reader.
      if (MailId.Length != 0) {
        // Tag 10 = (1 << 3) | 2; wire type 2 is length-delimited, so a varint UTF-8 byte count
        // precedes the text.
        output.WriteRawTag(10);
        output.WriteString(MailId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (MailId.Length != 0) {
        // Length prefix plus UTF-8 bytes: a 10-character ASCII id costs 1 + 1 + 10 = 12. Non-ASCII
        // characters take more than one byte each, so MailId.Length serves only the empty test.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MailId);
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
            // A repeated tag 10 overwrites, so the last id in the input wins.
            MailId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  public sealed class CTS_Mail_Read_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Mail_Read_MSG> _parser = new pb::MessageParser<CTS_Mail_Read_MSG>(() => new CTS_Mail_Read_MSG());

    public static pb::MessageParser<CTS_Mail_Read_MSG> Parser { get { return _parser; } }

    public const int MailIdFieldNumber = 1;
    private string mailId_ = "";
    public string MailId {
      get { return mailId_; }
      set {
        mailId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Same field 1, tag 10 string encoding as CTS_Mail_Pick_MSG, so equal ids produce equal
      // bytes.
      if (MailId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MailId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (MailId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MailId);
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
            MailId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  public sealed class CTS_Mail_Remove_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Mail_Remove_MSG> _parser = new pb::MessageParser<CTS_Mail_Remove_MSG>(() => new CTS_Mail_Remove_MSG());

    public static pb::MessageParser<CTS_Mail_Remove_MSG> Parser { get { return _parser; } }

    public const int MailIdFieldNumber = 1;
    private string mailId_ = "";
    public string MailId {
      get { return mailId_; }
      set {
        mailId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Again the field 1, tag 10 string layout shared with CTS_Mail_Pick_MSG and
      // CTS_Mail_Read_MSG.
      if (MailId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MailId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (MailId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MailId);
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
            MailId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds two int32 values. Inside MailItem's Items list, each instance is framed by its own
  /// length prefix.
  /// </summary>
  public sealed class MailAward : pb::IMessage {
    private static readonly pb::MessageParser<MailAward> _parser = new pb::MessageParser<MailAward>(() => new MailAward());

    public static pb::MessageParser<MailAward> Parser { get { return _parser; } }

    public const int NumFieldNumber = 1;
    private int num_;
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    public const int PidFieldNumber = 2;
    private int pid_;
    public int Pid {
      get { return pid_; }
      set {
        pid_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Num goes out under tag 8 = (1 << 3) | 0 and Pid under tag 16 = (2 << 3) | 0. Either is
      // dropped when zero, so an all-zero award is an empty record.
      if (Num != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Num);
      }
      if (Pid != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Pid);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Num != 0) {
        // Num 3 and Pid 1001 give (1 + 1) + (1 + 2) = 5 bytes, since 1001 exceeds 127 and needs
        // two varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (Pid != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Pid);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        // Tags may arrive in any order; each case overwrites, so duplicates keep the last value.
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Num = input.ReadInt32();
            break;
          }
          case 16: {
            Pid = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Record with ten fields numbered 1 to 10, nested by STC_MailList_MSG, STC_Mail_Onekey_MSG,
  /// STC_Mail_Pick_MSG and STC_Mail_Read_MSG.
  /// </summary>
  public sealed class MailItem : pb::IMessage {
    private static readonly pb::MessageParser<MailItem> _parser = new pb::MessageParser<MailItem>(() => new MailItem());

    public static pb::MessageParser<MailItem> Parser { get { return _parser; } }

    public const int ContentFieldNumber = 1;
    private string content_ = "";
    public string Content {
      get { return content_; }
      set {
        content_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ItemLimitTimeFieldNumber = 2;
    private long itemLimitTime_;
    public long ItemLimitTime {
      get { return itemLimitTime_; }
      set {
        itemLimitTime_ = value;
      }
    }

    public const int ItemsFieldNumber = 3;
    /// <summary>
    /// Tag 26 = (3 &lt;&lt; 3) | 2: each MailAward goes out as its own length-delimited record and
    /// is read back through MailAward.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PMail.MailAward> _repeated_items_codec
        = pb::FieldCodec.ForMessage(26, global::PMail.MailAward.Parser);
    /// <summary>
    /// Readonly with a getter only, so callers fill or clear the list in place; an empty list
    /// contributes nothing to the output.
    /// </summary>
    private readonly pbc::RepeatedField<global::PMail.MailAward> items_ = new pbc::RepeatedField<global::PMail.MailAward>();
    public pbc::RepeatedField<global::PMail.MailAward> Items {
      get { return items_; }
    }

    public const int MailIdFieldNumber = 4;
    private string mailId_ = "";
    public string MailId {
      get { return mailId_; }
      set {
        mailId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ManualRmFieldNumber = 5;
    private bool manualRm_;
    public bool ManualRm {
      get { return manualRm_; }
      set {
        manualRm_ = value;
      }
    }

    public const int PickFieldNumber = 6;
    private bool pick_;
    public bool Pick {
      get { return pick_; }
      set {
        pick_ = value;
      }
    }

    public const int ReadFieldNumber = 7;
    private bool read_;
    public bool Read {
      get { return read_; }
      set {
        read_ = value;
      }
    }

    public const int SendNameFieldNumber = 8;
    private string sendName_ = "";
    public string SendName {
      get { return sendName_; }
      set {
        sendName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int SendTimeFieldNumber = 9;
    private long sendTime_;
    public long SendTime {
      get { return sendTime_; }
      set {
        sendTime_ = value;
      }
    }

    public const int TitleFieldNumber = 10;
    private string title_ = "";
    public string Title {
      get { return title_; }
      set {
        title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Writes fields in ascending field number, which is why the Items list sits between
    /// ItemLimitTime (2) and MailId (4); MergeFrom accepts the fields in any order.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Content.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Content);
      }
      // Tag 16 = (2 << 3) | 0. ItemLimitTime and SendTime are int64 varints, so a negative value
      // costs 10 bytes.
      if (ItemLimitTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(ItemLimitTime);
      }
      items_.WriteTo(output, _repeated_items_codec);
      if (MailId.Length != 0) {
        // Tag 34 = (4 << 3) | 2 for MailId. The later string fields follow the same rule: SendName
        // 66 = (8 << 3) | 2 and Title 82 = (10 << 3) | 2.
        output.WriteRawTag(34);
        output.WriteString(MailId);
      }
      // Booleans are written only when true, under tags 40, 48 and 56 for fields 5, 6 and 7; false
      // is the default and is absent from the bytes.
      if (ManualRm != false) {
        output.WriteRawTag(40);
        output.WriteBool(ManualRm);
      }
      if (Pick != false) {
        output.WriteRawTag(48);
        output.WriteBool(Pick);
      }
      if (Read != false) {
        output.WriteRawTag(56);
        output.WriteBool(Read);
      }
      if (SendName.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(SendName);
      }
      if (SendTime != 0L) {
        // Tag 72 = (9 << 3) | 0; a SendTime of 0 is omitted like ItemLimitTime.
        output.WriteRawTag(72);
        output.WriteInt64(SendTime);
      }
      if (Title.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(Title);
      }
    }

    /// <summary>
    /// Mirrors WriteTo condition by condition. An outer message uses this count as MailItem's
    /// length prefix, so a field added to one method but not the other would misframe every field
    /// after it.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Content.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Content);
      }
      if (ItemLimitTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ItemLimitTime);
      }
      // Counts a tag byte, a length varint and the body for each award: two awards of 5 bytes give
      // 2 × (1 + 1 + 5) = 14.
      size += items_.CalculateSize(_repeated_items_codec);
      if (MailId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MailId);
      }
      if (ManualRm != false) {
        // One tag byte plus one byte for the varint 1 that encodes true.
        size += 1 + 1;
      }
      if (Pick != false) {
        size += 1 + 1;
      }
      if (Read != false) {
        size += 1 + 1;
      }
      if (SendName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SendName);
      }
      if (SendTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(SendTime);
      }
      if (Title.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        // Scalar and string cases overwrite while tag 26 appends, so merging into an already
        // filled MailItem replaces its text and flags but keeps its earlier awards.
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Content = input.ReadString();
            break;
          }
          case 16: {
            ItemLimitTime = input.ReadInt64();
            break;
          }
          case 26: {
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
          case 34: {
            MailId = input.ReadString();
            break;
          }
          case 40: {
            ManualRm = input.ReadBool();
            break;
          }
          case 48: {
            Pick = input.ReadBool();
            break;
          }
          case 56: {
            Read = input.ReadBool();
            break;
          }
          case 66: {
            SendName = input.ReadString();
            break;
          }
          case 72: {
            SendTime = input.ReadInt64();
            break;
          }
          case 82: {
            Title = input.ReadString();
            break;
          }
        }
      }
    }

  }

  public sealed class STC_MailList_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_MailList_MSG> _parser = new pb::MessageParser<STC_MailList_MSG>(() => new STC_MailList_MSG());

    public static pb::MessageParser<STC_MailList_MSG> Parser { get { return _parser; } }

    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Tag 10 = (1 &lt;&lt; 3) | 2; every MailItem in the list is a separate length-delimited
    /// record.
    /// </summary>
    private static readonly pb::FieldCodec<global::PMail.MailItem> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::PMail.MailItem.Parser);
    private readonly pbc::RepeatedField<global::PMail.MailItem> items_ = new pbc::RepeatedField<global::PMail.MailItem>();
    public pbc::RepeatedField<global::PMail.MailItem> Items {
      get { return items_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so a list with no mails encodes to zero bytes.
      items_.WriteTo(output, _repeated_items_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += items_.CalculateSize(_repeated_items_codec);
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
            // Appends to Items, so reusing an instance for a second MergeFrom accumulates mails
            // from both inputs.
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }

  }

  public sealed class STC_Mail_Onekey_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Mail_Onekey_MSG> _parser = new pb::MessageParser<STC_Mail_Onekey_MSG>(() => new STC_Mail_Onekey_MSG());

    public static pb::MessageParser<STC_Mail_Onekey_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MailsFieldNumber = 2;
    /// <summary>
    /// Tag 18 = (2 &lt;&lt; 3) | 2 for Mails; Updates below uses 26 = (3 &lt;&lt; 3) | 2. Both hold
    /// nested messages.
    /// </summary>
    private static readonly pb::FieldCodec<global::PMail.MailItem> _repeated_mails_codec
        = pb::FieldCodec.ForMessage(18, global::PMail.MailItem.Parser);
    private readonly pbc::RepeatedField<global::PMail.MailItem> mails_ = new pbc::RepeatedField<global::PMail.MailItem>();
    public pbc::RepeatedField<global::PMail.MailItem> Mails {
      get { return mails_; }
    }

    public const int UpdatesFieldNumber = 3;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_updates_codec
        = pb::FieldCodec.ForMessage(26, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> updates_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Updates {
      get { return updates_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // An ErrorCode of 0 is omitted, so a reply with code 0 and two empty lists is zero bytes
      // long.
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // Mails are written before Updates to keep field numbers ascending.
      mails_.WriteTo(output, _repeated_mails_codec);
      updates_.WriteTo(output, _repeated_updates_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += mails_.CalculateSize(_repeated_mails_codec);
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
          case 18: {
            // Both list cases append rather than replace, and each tag fills its own list even
            // though both lists hold nested messages.
            mails_.AddEntriesFrom(input, _repeated_mails_codec);
            break;
          }
          case 26: {
            updates_.AddEntriesFrom(input, _repeated_updates_codec);
            break;
          }
        }
      }
    }

  }

  public sealed class STC_Mail_Pick_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Mail_Pick_MSG> _parser = new pb::MessageParser<STC_Mail_Pick_MSG>(() => new STC_Mail_Pick_MSG());

    public static pb::MessageParser<STC_Mail_Pick_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MailFieldNumber = 2;
    /// <summary>
    /// Null until set or read. Null means absent and writes nothing, whereas the scalar fields mark
    /// absence with their zero value.
    /// </summary>
    private global::PMail.MailItem mail_;
    public global::PMail.MailItem Mail {
      get { return mail_; }
      set {
        mail_ = value;
      }
    }

    public const int RemoveFieldNumber = 3;
    private bool remove_;
    public bool Remove {
      get { return remove_; }
      set {
        remove_ = value;
      }
    }

    public const int UpdatesFieldNumber = 4;
    /// <summary>
    /// Tag 34 = (4 &lt;&lt; 3) | 2; each update is a length-delimited PDef.DItem record.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_updates_codec
        = pb::FieldCodec.ForMessage(34, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> updates_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Updates {
      get { return updates_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // Presence decides, not content: a non-null but empty MailItem still writes tag 18 and a
      // zero length byte, 2 bytes in all.
      if (mail_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Mail);
      }
      if (Remove != false) {
        // Tag 24 = (3 << 3) | 0, present only when Remove is true.
        output.WriteRawTag(24);
        output.WriteBool(Remove);
      }
      updates_.WriteTo(output, _repeated_updates_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (mail_ != null) {
        // ComputeMessageSize adds the varint length prefix to Mail.CalculateSize(), so this total
        // depends on MailItem counting its own bytes exactly.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mail);
      }
      if (Remove != false) {
        size += 1 + 1;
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
          case 18: {
            // Creates the nested MailItem on first sight and otherwise merges into it, so a second
            // tag 18 combines with the first: later scalars win and award lists concatenate.
            if (mail_ == null) {
              mail_ = new global::PMail.MailItem();
            }
            input.ReadMessage(mail_);
            break;
          }
          case 24: {
            Remove = input.ReadBool();
            break;
          }
          case 34: {
            // Updates append in input order.
            updates_.AddEntriesFrom(input, _repeated_updates_codec);
            break;
          }
        }
      }
    }

  }

  public sealed class STC_Mail_Read_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Mail_Read_MSG> _parser = new pb::MessageParser<STC_Mail_Read_MSG>(() => new STC_Mail_Read_MSG());

    public static pb::MessageParser<STC_Mail_Read_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MailFieldNumber = 2;
    private global::PMail.MailItem mail_;
    public global::PMail.MailItem Mail {
      get { return mail_; }
      set {
        mail_ = value;
      }
    }

    /// <summary>
    /// Same ErrorCode (tag 8) and Mail (tag 18) layout as the first two fields of
    /// STC_Mail_Pick_MSG, so those fields encode to the same bytes in both messages.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (mail_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Mail);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (mail_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mail);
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
            // As in STC_Mail_Pick_MSG, a repeated tag 18 merges into the existing MailItem instead
            // of replacing it.
            if (mail_ == null) {
              mail_ = new global::PMail.MailItem();
            }
            input.ReadMessage(mail_);
            break;
          }
        }
      }
    }

  }

  public sealed class STC_Mail_Remove_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Mail_Remove_MSG> _parser = new pb::MessageParser<STC_Mail_Remove_MSG>(() => new STC_Mail_Remove_MSG());

    public static pb::MessageParser<STC_Mail_Remove_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MailIdFieldNumber = 2;
    private string mailId_ = "";
    public string MailId {
      get { return mailId_; }
      set {
        mailId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // Here MailId is field 2 under tag 18 = (2 << 3) | 2, not tag 10 as in CTS_Mail_Remove_MSG,
      // because field 1 holds ErrorCode.
      if (MailId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MailId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (MailId.Length != 0) {
        // Matches WriteTo: one tag byte plus the length prefix and UTF-8 bytes, counted only for a
        // non-empty id.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MailId);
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
            // The string setter rejects null, but ReadString yields a string, so the non-null
            // invariant holds after parsing.
            MailId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
