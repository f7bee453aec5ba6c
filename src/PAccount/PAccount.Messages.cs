/*
 * Protocol Buffers (proto3) bodies of the account messages: CTS_ types are sent to the server and
 * STC_ types are read from it. In each class the three methods must agree. WriteTo emits every
 * field not at its default as a wire tag followed by its value, in field-number order.
 * CalculateSize adds up exactly those bytes without writing them. MergeFrom reads tags until
 * ReadTag returns 0, overwriting scalar fields and appending to repeated ones. The static Parser's
 * factory gives each parse a new, empty instance to merge into.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PAccount {

  #region Messages
  /// <summary>
  /// The login request body. NetHelper.GetLoginRequest takes the instance its request created and
  /// fills Uuid, Version, Platform and Timestamp. Any field left at 0 or "" never reaches the wire.
  /// </summary>
  public sealed class CTS_AccountLogin_MSG : pb::IMessage {
    /// <summary>
    /// The factory lambda makes an empty instance for every parse, so a parsed message never shares
    /// its lists or nested StageInfo with another.
    /// </summary>
    private static readonly pb::MessageParser<CTS_AccountLogin_MSG> _parser = new pb::MessageParser<CTS_AccountLogin_MSG>(() => new CTS_AccountLogin_MSG());

    public static pb::MessageParser<CTS_AccountLogin_MSG> Parser { get { return _parser; } }

    /// <summary>
    /// Raw tags in this class come from these numbers as (field number &lt;&lt; 3) | wire type. Cid
    /// is field 1 with wire type 0 (varint), so its tag is 1*8+0 = 8 in WriteTo, CalculateSize and
    /// MergeFrom alike. Changing a number here means changing all three.
    /// </summary>
    public const int CidFieldNumber = 1;
    private int cid_;
    public int Cid {
      get { return cid_; }
      set {
        cid_ = value;
      }
    }

    /// <summary>
    /// MinIndex and Net are int32 varints under tags 16 and 24 (fields 2 and 3). Like Cid, they
    /// drop out of the message when 0.
    /// </summary>
    public const int MinIndexFieldNumber = 2;
    private int minIndex_;
    public int MinIndex {
      get { return minIndex_; }
      set {
        minIndex_ = value;
      }
    }

    public const int NetFieldNumber = 3;
    private int net_;
    public int Net {
      get { return net_; }
      set {
        net_ = value;
      }
    }

    public const int PlatformFieldNumber = 4;
    /// <summary>
    /// Starts at 0, the enum's default, which WriteTo treats as unset and leaves off the wire.
    /// </summary>
    private global::PAccount.EPlatform platform_ = 0;
    public global::PAccount.EPlatform Platform {
      get { return platform_; }
      set {
        platform_ = value;
      }
    }

    public const int SdkIdFieldNumber = 5;
    private int sdkId_;
    public int SdkId {
      get { return sdkId_; }
      set {
        sdkId_ = value;
      }
    }

    public const int SignatureFieldNumber = 6;
    /// <summary>
    /// Strings start as "", and the setter's CheckNotNull throws ArgumentNullException on null.
    /// Signature, Uuid and Version are therefore never null, so WriteTo and CalculateSize can read
    /// .Length directly.
    /// </summary>
    private string signature_ = "";
    public string Signature {
      get { return signature_; }
      set {
        signature_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TimestampFieldNumber = 7;
    private long timestamp_;
    public long Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    public const int UuidFieldNumber = 8;
    private string uuid_ = "";
    public string Uuid {
      get { return uuid_; }
      set {
        uuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int VersionFieldNumber = 9;
    private string version_ = "";
    public string Version {
      get { return version_; }
      set {
        version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Default values cost nothing: Cid 0 writes no bytes, while Cid 150 writes tag 8 followed by
      // the two-byte varint 0x96 0x01. The receiver reads a missing field as 0, so 0 and unset
      // cannot be told apart.
      if (Cid != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Cid);
      }
      if (MinIndex != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MinIndex);
      }
      if (Net != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Net);
      }
      // WriteEnum sends the enum's integer value as a varint under tag 32, which is field 4 with
      // wire type 0.
      if (Platform != 0) {
        output.WriteRawTag(32);
        output.WriteEnum((int) Platform);
      }
      // Tags step by 8 per varint field number (8, 16, 24, 32, 40), so SdkId at field 5 uses 40.
      // String fields add 2 for their wire type.
      if (SdkId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(SdkId);
      }
      // Strings use wire type 2: tag 50 is field 6 (6*8+2), followed by the UTF-8 byte count as a
      // varint and then the bytes themselves.
      if (Signature.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Signature);
      }
      // NetHelper.GetLoginRequest stores Unix milliseconds here. WriteInt64 encodes it as a plain
      // varint, so a negative value would take the full 10 bytes.
      if (Timestamp != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(Timestamp);
      }
      if (Uuid.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(Uuid);
      }
      // Version comes last because it has the highest field number. NetHelper fills it from
      // UpdateManager's updatePot.clientVersion.
      if (Version.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Version);
      }
    }

    /// <summary>
    /// Counts exactly the bytes WriteTo emits. Each present field costs 1 tag byte (every tag here
    /// is under 128) plus its value size, so Cid 150 and Uuid "abc" give (1+2) + (1+1+3) = 8.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Cid != 0) {
        // ComputeInt32Size returns 10 for any negative value, because WriteInt32 sign-extends it
        // to 64 bits. Cid -1 therefore costs 11 bytes with its tag.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cid);
      }
      if (MinIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinIndex);
      }
      if (Net != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Net);
      }
      // ComputeEnumSize sizes the enum's integer like an int32, so a small positive Platform value
      // adds 1 + 1 = 2 bytes.
      if (Platform != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Platform);
      }
      if (SdkId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SdkId);
      }
      if (Signature.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Signature);
      }
      if (Timestamp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
      }
      if (Uuid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Uuid);
      }
      if (Version.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the current length limit when this
      // message is nested, which ends the loop. Fields may arrive in any order, and a scalar seen
      // twice keeps the last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags this class does not list are skipped by their wire type instead of failing the
            // parse. Their data is dropped, so parsing and then writing again loses them.
            input.SkipLastField();
            break;
          case 8: {
            Cid = input.ReadInt32();
            break;
          }
          case 16: {
            MinIndex = input.ReadInt32();
            break;
          }
          case 24: {
            Net = input.ReadInt32();
            break;
          }
          case 32: {
            // Assigns the backing field directly through a cast, which accepts any integer,
            // including one that names no EPlatform member. WriteTo later sends that same number
            // back out.
            platform_ = (global::PAccount.EPlatform) input.ReadEnum();
            break;
          }
          case 40: {
            SdkId = input.ReadInt32();
            break;
          }
          case 50: {
            Signature = input.ReadString();
            break;
          }
          case 56: {
            // Timestamp is read with ReadInt64, the same varint decoding that WriteInt64 uses, so
            // any long round-trips.
            Timestamp = input.ReadInt64();
            break;
          }
          case 66: {
            Uuid = input.ReadString();
            break;
          }
          case 74: {
            Version = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A two-string body. An empty Password or UserId is left off the wire and reads back as "" on
  /// the other side.
  /// </summary>
  public sealed class CTS_AccountSuperLogin_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_AccountSuperLogin_MSG> _parser = new pb::MessageParser<CTS_AccountSuperLogin_MSG>(() => new CTS_AccountSuperLogin_MSG());

    public static pb::MessageParser<CTS_AccountSuperLogin_MSG> Parser { get { return _parser; } }

    public const int PasswordFieldNumber = 1;
    private string password_ = "";
    public string Password {
      get { return password_; }
      set {
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UserIdFieldNumber = 2;
    private string userId_ = "";
    public string UserId {
      get { return userId_; }
      set {
        userId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Password is field 1 as a string, so its tag is 1*8+2 = 10, and UserId's is 2*8+2 = 18.
      // WriteTo keeps field-number order, though MergeFrom accepts either order.
      if (Password.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Password);
      }
      if (UserId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(UserId);
      }
    }

    public int CalculateSize() {
      // For Password "pw" and an empty UserId, the size is 1 tag byte + 1 length byte + 2 bytes =
      // 4.
      int size = 0;
      if (Password.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
      }
      if (UserId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserId);
      }
      return size;
    }

    /// <summary>
    /// MergeFrom accepts the two fields in either order, and a duplicate tag 10 replaces the
    /// earlier Password.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Password = input.ReadString();
            break;
          }
          case 18: {
            UserId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A one-field request body whose int32 Notnull goes under tag 8. With Notnull 0 the body is zero
  /// bytes, which still parses as a valid message.
  /// </summary>
  public sealed class CTS_ChangeName_Cost_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_ChangeName_Cost_MSG> _parser = new pb::MessageParser<CTS_ChangeName_Cost_MSG>(() => new CTS_ChangeName_Cost_MSG());

    public static pb::MessageParser<CTS_ChangeName_Cost_MSG> Parser { get { return _parser; } }

    public enum ItemType {
      requestFlag = 1,
    }

    public const int NotnullFieldNumber = 1;
    private int notnull_;
    public int Notnull {
      get { return notnull_; }
      set {
        notnull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Notnull != 0) {
        // WriteRawTag(8) writes the single tag byte for field 1 as a varint. Tags of 128 or more
        // would need two bytes, but none in this file reach that.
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
  /// A request with a string Name (field 1, tag 10) and an int32 NameChangeTimes (field 2, tag 16).
  /// </summary>
  public sealed class CTS_ChangeName_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_ChangeName_MSG> _parser = new pb::MessageParser<CTS_ChangeName_MSG>(() => new CTS_ChangeName_MSG());

    public static pb::MessageParser<CTS_ChangeName_MSG> Parser { get { return _parser; } }

    public const int NameFieldNumber = 1;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int NameChangeTimesFieldNumber = 2;
    private int nameChangeTimes_;
    public int NameChangeTimes {
      get { return nameChangeTimes_; }
      set {
        nameChangeTimes_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      // NameChangeTimes 0 is not sent, so the server reads an absent count as 0. A count of 3 adds
      // 2 bytes: tag 16, then 0x03.
      if (NameChangeTimes != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NameChangeTimes);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // ComputeStringSize counts UTF-8 bytes, not characters, plus the length varint. A name of
      // four two-byte characters costs 1 + (1 + 8) = 10 bytes with its tag.
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (NameChangeTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NameChangeTimes);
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
            Name = input.ReadString();
            break;
          }
          case 16: {
            NameChangeTimes = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one command string, Cmd, as field 1 under tag 10. This class passes its text through
  /// without any check.
  /// </summary>
  public sealed class CTS_GM_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_GM_MSG> _parser = new pb::MessageParser<CTS_GM_MSG>(() => new CTS_GM_MSG());

    public static pb::MessageParser<CTS_GM_MSG> Parser { get { return _parser; } }

    public const int CmdFieldNumber = 1;
    private string cmd_ = "";
    public string Cmd {
      get { return cmd_; }
      set {
        cmd_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Cmd.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Cmd);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Cmd.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Cmd);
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
            Cmd = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// NoUse is the only field. At 0 the message serialises to zero bytes and CalculateSize returns
  /// 0.
  /// </summary>
  public sealed class CTS_Get_All_Data_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Get_All_Data_MSG> _parser = new pb::MessageParser<CTS_Get_All_Data_MSG>(() => new CTS_Get_All_Data_MSG());

    public static pb::MessageParser<CTS_Get_All_Data_MSG> Parser { get { return _parser; } }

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

    public int CalculateSize() {
      int size = 0;
      if (NoUse != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NoUse);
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
            NoUse = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two scalars, a bool and an int32. With both at their defaults the ping body is empty.
  /// </summary>
  public sealed class CTS_Ping_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Ping_MSG> _parser = new pb::MessageParser<CTS_Ping_MSG>(() => new CTS_Ping_MSG());

    public static pb::MessageParser<CTS_Ping_MSG> Parser { get { return _parser; } }

    public const int IsChargeFieldNumber = 1;
    private bool isCharge_;
    public bool IsCharge {
      get { return isCharge_; }
      set {
        isCharge_ = value;
      }
    }

    public const int NotnullFieldNumber = 2;
    private int notnull_;
    public int Notnull {
      get { return notnull_; }
      set {
        notnull_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // IsCharge false is the default and is not written; true writes tag 8 and the single byte
      // 0x01.
      if (IsCharge != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsCharge);
      }
      if (Notnull != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Notnull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (IsCharge != false) {
        // A bool always takes one varint byte, so true adds tag plus value: 1 + 1 = 2 bytes.
        size += 1 + 1;
      }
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
            // ReadBool reads a varint and treats any non-zero value as true.
            IsCharge = input.ReadBool();
            break;
          }
          case 16: {
            Notnull = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One int64 field, UnionId, under tag 8 (field 1, varint).
  /// </summary>
  public sealed class CTS_UnionServer_Info_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_UnionServer_Info_MSG> _parser = new pb::MessageParser<CTS_UnionServer_Info_MSG>(() => new CTS_UnionServer_Info_MSG());

    public static pb::MessageParser<CTS_UnionServer_Info_MSG> Parser { get { return _parser; } }

    public const int UnionIdFieldNumber = 1;
    private long unionId_;
    public long UnionId {
      get { return unionId_; }
      set {
        unionId_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // UnionId is written with WriteInt64 as a varint, and 0 is skipped. A value of 300 adds tag
      // 8 plus the two bytes 0xAC 0x02, 3 bytes in all.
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
  /// A reply that is only a packed list of int32 CtsIds.
  /// </summary>
  public sealed class STC_AboutRedPoint_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AboutRedPoint_MSG> _parser = new pb::MessageParser<STC_AboutRedPoint_MSG>(() => new STC_AboutRedPoint_MSG());

    public static pb::MessageParser<STC_AboutRedPoint_MSG> Parser { get { return _parser; } }

    public const int CtsIdsFieldNumber = 1;
    /// <summary>
    /// ForInt32(10) makes a packed codec: tag 10 is field 1 with wire type 2, so all CtsIds go out
    /// in one length-delimited run. For [1, 2, 300] that is tag 10, length 4, then 01 02 AC 02. An
    /// empty list writes nothing.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_ctsIds_codec
        = pb::FieldCodec.ForInt32(10);
    /// <summary>
    /// The RepeatedField is readonly and created with the object, so CtsIds is never null. Callers
    /// add to it rather than replace it.
    /// </summary>
    private readonly pbc::RepeatedField<int> ctsIds_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> CtsIds {
      get { return ctsIds_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // RepeatedField.WriteTo picks packed or per-element encoding from the codec's tag, so the
      // codec alone decides the wire form.
      ctsIds_.WriteTo(output, _repeated_ctsIds_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // For a packed field this counts the tag, the length varint and every value: [1, 2, 300]
      // gives 1 + 1 + 4 = 6, and an empty list gives 0.
      size += ctsIds_.CalculateSize(_repeated_ctsIds_codec);
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Both encodings reach the list: 10 for a packed run and 8 for a single unpacked value,
          // since a protobuf reader must accept either. Each run appends, so values from several
          // runs join in arrival order.
          case 10:
          case 8: {
            ctsIds_.AddEntriesFrom(input, _repeated_ctsIds_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// The login reply, with fourteen fields: scalars, strings, a nested StageInfo and two repeated
  /// fields, BagItems and YinDao.
  /// </summary>
  public sealed class STC_AccountLogin_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AccountLogin_MSG> _parser = new pb::MessageParser<STC_AccountLogin_MSG>(() => new STC_AccountLogin_MSG());

    public static pb::MessageParser<STC_AccountLogin_MSG> Parser { get { return _parser; } }

    public const int ArchversionFieldNumber = 1;
    /// <summary>
    /// Archversion is field 1 (tag 8) here and in the super-login reply alike. From ErrorCode on,
    /// the two replies number their fields differently.
    /// </summary>
    private int archversion_;
    public int Archversion {
      get { return archversion_; }
      set {
        archversion_ = value;
      }
    }

    public const int BagItemsFieldNumber = 2;
    /// <summary>
    /// ForMessage(18, ...) is never packed. Each DItem is written as its own tag 18, a length and
    /// the item's bytes, and DItem.Parser decodes each one on read.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_bagItems_codec
        = pb::FieldCodec.ForMessage(18, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> bagItems_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> BagItems {
      get { return bagItems_; }
    }

    public const int DiamondFieldNumber = 3;
    private long diamond_;
    public long Diamond {
      get { return diamond_; }
      set {
        diamond_ = value;
      }
    }

    public const int ErrorCodeFieldNumber = 4;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MaxActionSeqFieldNumber = 5;
    private long maxActionSeq_;
    public long MaxActionSeq {
      get { return maxActionSeq_; }
      set {
        maxActionSeq_ = value;
      }
    }

    public const int NameFieldNumber = 6;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int NewNoticeFieldNumber = 7;
    private bool newNotice_;
    public bool NewNotice {
      get { return newNotice_; }
      set {
        newNotice_ = value;
      }
    }

    public const int SameDeviceFieldNumber = 8;
    private bool sameDevice_;
    public bool SameDevice {
      get { return sameDevice_; }
      set {
        sameDevice_ = value;
      }
    }

    public const int StageInfoFieldNumber = 9;
    /// <summary>
    /// A message field has no default value to compare with, so null means absent. A non-null but
    /// empty StageInfo is still written, as tag 74 followed by length 0.
    /// </summary>
    private global::PAccount.StageInfo stageInfo_;
    public global::PAccount.StageInfo StageInfo {
      get { return stageInfo_; }
      set {
        stageInfo_ = value;
      }
    }

    public const int TimeZoneRawOffsetFieldNumber = 10;
    private int timeZoneRawOffset_;
    public int TimeZoneRawOffset {
      get { return timeZoneRawOffset_; }
      set {
        timeZoneRawOffset_ = value;
      }
    }

    public const int TimestampFieldNumber = 11;
    private long timestamp_;
    /// <summary>
    /// Timestamp is field 11, tag 88 (11*8+0). Tags in this class climb to 114 and are all still
    /// one byte.
    /// </summary>
    public long Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    public const int TokenFieldNumber = 12;
    private string token_ = "";
    public string Token {
      get { return token_; }
      set {
        token_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UserIdFieldNumber = 13;
    private string userId_ = "";
    public string UserId {
      get { return userId_; }
      set {
        userId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int YinDaoFieldNumber = 14;
    private static readonly pb::FieldCodec<int> _repeated_yinDao_codec
        = pb::FieldCodec.ForInt32(114);
    private readonly pbc::RepeatedField<int> yinDao_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> YinDao {
      get { return yinDao_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Archversion != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Archversion);
      }
      // Repeated fields are written at their field-number position, so BagItems sits between
      // Archversion and Diamond on the wire.
      bagItems_.WriteTo(output, _repeated_bagItems_codec);
      if (Diamond != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Diamond);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ErrorCode);
      }
      if (MaxActionSeq != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(MaxActionSeq);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Name);
      }
      // Bools follow the same rule as numbers: NewNotice and SameDevice go out only when true.
      if (NewNotice != false) {
        output.WriteRawTag(56);
        output.WriteBool(NewNotice);
      }
      if (SameDevice != false) {
        output.WriteRawTag(64);
        output.WriteBool(SameDevice);
      }
      // WriteMessage writes the nested body's CalculateSize result as a length prefix before the
      // body. A CalculateSize that disagrees with its WriteTo would therefore misplace every field
      // after it.
      if (stageInfo_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(StageInfo);
      }
      if (TimeZoneRawOffset != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(TimeZoneRawOffset);
      }
      if (Timestamp != 0L) {
        output.WriteRawTag(88);
        output.WriteInt64(Timestamp);
      }
      if (Token.Length != 0) {
        // Token is field 12 under tag 98 (12*8+2), and UserId is field 13 under tag 106 (13*8+2).
        output.WriteRawTag(98);
        output.WriteString(Token);
      }
      if (UserId.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(UserId);
      }
      yinDao_.WriteTo(output, _repeated_yinDao_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (Archversion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Archversion);
      }
      size += bagItems_.CalculateSize(_repeated_bagItems_codec);
      if (Diamond != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Diamond);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (MaxActionSeq != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxActionSeq);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (NewNotice != false) {
        size += 1 + 1;
      }
      if (SameDevice != false) {
        size += 1 + 1;
      }
      if (stageInfo_ != null) {
        // ComputeMessageSize includes the length prefix, so a 5-byte StageInfo adds 1 + (1 + 5) =
        // 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StageInfo);
      }
      if (TimeZoneRawOffset != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeZoneRawOffset);
      }
      if (Timestamp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
      }
      if (Token.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Token);
      }
      if (UserId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserId);
      }
      // Sums each repeated field with its own codec: BagItems per item, YinDao as one packed run.
      size += yinDao_.CalculateSize(_repeated_yinDao_codec);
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
            Archversion = input.ReadInt32();
            break;
          }
          case 18: {
            // Each tag 18 appends DItem entries. Merging into an instance that already holds items
            // keeps the old ones, so reusing an instance means clearing BagItems first.
            bagItems_.AddEntriesFrom(input, _repeated_bagItems_codec);
            break;
          }
          case 24: {
            Diamond = input.ReadInt64();
            break;
          }
          case 32: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 40: {
            MaxActionSeq = input.ReadInt64();
            break;
          }
          case 50: {
            Name = input.ReadString();
            break;
          }
          case 56: {
            NewNotice = input.ReadBool();
            break;
          }
          case 64: {
            SameDevice = input.ReadBool();
            break;
          }
          case 74: {
            // A second tag 74 merges into the existing StageInfo instead of replacing it, which is
            // how protobuf combines a nested message sent in parts.
            if (stageInfo_ == null) {
              stageInfo_ = new global::PAccount.StageInfo();
            }
            input.ReadMessage(stageInfo_);
            break;
          }
          case 80: {
            TimeZoneRawOffset = input.ReadInt32();
            break;
          }
          case 88: {
            Timestamp = input.ReadInt64();
            break;
          }
          case 98: {
            Token = input.ReadString();
            break;
          }
          case 106: {
            UserId = input.ReadString();
            break;
          }
          // YinDao's codec is ForInt32(114), field 14 packed (14*8+2). Tag 112 is the same field
          // unpacked (14*8+0), and both append to the list.
          case 114:
          case 112: {
            yinDao_.AddEntriesFrom(input, _repeated_yinDao_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Shares seven field names with STC_AccountLogin_MSG but numbers them 1 to 7, so the tags
  /// differ: ErrorCode is tag 16 here and tag 32 in the login reply.
  /// </summary>
  public sealed class STC_AccountSuperLogin_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_AccountSuperLogin_MSG> _parser = new pb::MessageParser<STC_AccountSuperLogin_MSG>(() => new STC_AccountSuperLogin_MSG());

    public static pb::MessageParser<STC_AccountSuperLogin_MSG> Parser { get { return _parser; } }

    public const int ArchversionFieldNumber = 1;
    private int archversion_;
    public int Archversion {
      get { return archversion_; }
      set {
        archversion_ = value;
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

    public const int NewNoticeFieldNumber = 3;
    private bool newNotice_;
    public bool NewNotice {
      get { return newNotice_; }
      set {
        newNotice_ = value;
      }
    }

    public const int TimeZoneRawOffsetFieldNumber = 4;
    private int timeZoneRawOffset_;
    public int TimeZoneRawOffset {
      get { return timeZoneRawOffset_; }
      set {
        timeZoneRawOffset_ = value;
      }
    }

    public const int TimestampFieldNumber = 5;
    private long timestamp_;
    public long Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    public const int TokenFieldNumber = 6;
    private string token_ = "";
    public string Token {
      get { return token_; }
      set {
        token_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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
      if (Archversion != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Archversion);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      if (NewNotice != false) {
        output.WriteRawTag(24);
        output.WriteBool(NewNotice);
      }
      // TimeZoneRawOffset is an int32, so a negative offset goes out as a 10-byte varint and costs
      // 11 bytes with its tag 32.
      if (TimeZoneRawOffset != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TimeZoneRawOffset);
      }
      if (Timestamp != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(Timestamp);
      }
      if (Token.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Token);
      }
      if (UserId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(UserId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Archversion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Archversion);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (NewNotice != false) {
        size += 1 + 1;
      }
      if (TimeZoneRawOffset != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeZoneRawOffset);
      }
      if (Timestamp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
      }
      if (Token.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Token);
      }
      if (UserId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserId);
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
          // Unlike the login reply, no case here reads a nested message or a list. Every tag is
          // either a plain varint or a length-delimited string.
          case 8: {
            Archversion = input.ReadInt32();
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 24: {
            NewNotice = input.ReadBool();
            break;
          }
          case 32: {
            TimeZoneRawOffset = input.ReadInt32();
            break;
          }
          case 40: {
            Timestamp = input.ReadInt64();
            break;
          }
          case 50: {
            Token = input.ReadString();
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

  /// <summary>
  /// The name-change cost reply. Its field numbers start with DiamondCost, so ErrorCode here is
  /// field 2 under tag 16.
  /// </summary>
  public sealed class STC_ChangeName_Cost_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ChangeName_Cost_MSG> _parser = new pb::MessageParser<STC_ChangeName_Cost_MSG>(() => new STC_ChangeName_Cost_MSG());

    public static pb::MessageParser<STC_ChangeName_Cost_MSG> Parser { get { return _parser; } }

    public const int DiamondCostFieldNumber = 1;
    private int diamondCost_;
    public int DiamondCost {
      get { return diamondCost_; }
      set {
        diamondCost_ = value;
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

    public const int NameChangeTimesFieldNumber = 3;
    private int nameChangeTimes_;
    public int NameChangeTimes {
      get { return nameChangeTimes_; }
      set {
        nameChangeTimes_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // DiamondCost 0 is not sent and reads back as 0, so a cost of 0 and an absent cost look the
      // same after parsing.
      if (DiamondCost != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(DiamondCost);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      if (NameChangeTimes != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(NameChangeTimes);
      }
    }

    public int CalculateSize() {
      // For DiamondCost 10, ErrorCode 0 and NameChangeTimes 1, the body is (1+1) + 0 + (1+1) = 4
      // bytes.
      int size = 0;
      if (DiamondCost != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DiamondCost);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (NameChangeTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NameChangeTimes);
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
            DiamondCost = input.ReadInt32();
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 24: {
            NameChangeTimes = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// ErrorCode is field 1 here, and NewName is field 2 under tag 18.
  /// </summary>
  public sealed class STC_ChangeName_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ChangeName_MSG> _parser = new pb::MessageParser<STC_ChangeName_MSG>(() => new STC_ChangeName_MSG());

    public static pb::MessageParser<STC_ChangeName_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int NewNameFieldNumber = 2;
    private string newName_ = "";
    public string NewName {
      get { return newName_; }
      set {
        newName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // NewName is only written when non-empty, so a reply carrying just ErrorCode parses with
      // NewName as "".
      if (NewName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(NewName);
      }
    }

    /// <summary>
    /// ErrorCode 5 with NewName "Ann" gives (1+1) + (1+1+3) = 7 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (NewName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NewName);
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
            NewName = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A reply with an ErrorCode and a list of DItem updates.
  /// </summary>
  public sealed class STC_GM_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_GM_MSG> _parser = new pb::MessageParser<STC_GM_MSG>(() => new STC_GM_MSG());

    public static pb::MessageParser<STC_GM_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int UpdatesFieldNumber = 2;
    /// <summary>
    /// Updates uses tag 18, one length-delimited entry per DItem, the same encoding BagItems has in
    /// the login reply.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_updates_codec
        = pb::FieldCodec.ForMessage(18, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> updates_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Updates {
      get { return updates_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // ErrorCode comes first and the Updates entries follow. An empty list adds no bytes.
      updates_.WriteTo(output, _repeated_updates_codec);
    }

    /// <summary>
    /// An ErrorCode of 0 and two 3-byte DItem entries give 0 + 2 × (1 + 1 + 3) = 10 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += updates_.CalculateSize(_repeated_updates_codec);
      return size;
    }

    /// <summary>
    /// Runs of tag 18 may arrive interleaved with ErrorCode, and each DItem is appended in arrival
    /// order.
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
            updates_.AddEntriesFrom(input, _repeated_updates_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds BagItems, Diamond, MaxActionSeq, StageInfo and YinDao like the login reply, but numbers
  /// them 1 to 5. BagItems therefore uses tag 10 here instead of 18, and StageInfo uses tag 34
  /// instead of 74.
  /// </summary>
  public sealed class STC_Get_All_Data_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Get_All_Data_MSG> _parser = new pb::MessageParser<STC_Get_All_Data_MSG>(() => new STC_Get_All_Data_MSG());

    public static pb::MessageParser<STC_Get_All_Data_MSG> Parser { get { return _parser; } }

    public const int BagItemsFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_bagItems_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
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

    public const int MaxActionSeqFieldNumber = 3;
    private long maxActionSeq_;
    public long MaxActionSeq {
      get { return maxActionSeq_; }
      set {
        maxActionSeq_ = value;
      }
    }

    public const int StageInfoFieldNumber = 4;
    private global::PAccount.StageInfo stageInfo_;
    public global::PAccount.StageInfo StageInfo {
      get { return stageInfo_; }
      set {
        stageInfo_ = value;
      }
    }

    public const int YinDaoFieldNumber = 5;
    /// <summary>
    /// ForInt32(42) is field 5 packed (5*8+2). MergeFrom also accepts tag 40, the unpacked form
    /// (5*8+0).
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_yinDao_codec
        = pb::FieldCodec.ForInt32(42);
    private readonly pbc::RepeatedField<int> yinDao_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> YinDao {
      get { return yinDao_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // BagItems is field 1 and goes first; the packed YinDao run comes last.
      bagItems_.WriteTo(output, _repeated_bagItems_codec);
      if (Diamond != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Diamond);
      }
      if (MaxActionSeq != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(MaxActionSeq);
      }
      if (stageInfo_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(StageInfo);
      }
      yinDao_.WriteTo(output, _repeated_yinDao_codec);
    }

    /// <summary>
    /// A body with only Diamond 1 and YinDao [7] is (1+1) + (1+1+1) = 5 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      size += bagItems_.CalculateSize(_repeated_bagItems_codec);
      if (Diamond != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Diamond);
      }
      if (MaxActionSeq != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxActionSeq);
      }
      if (stageInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StageInfo);
      }
      size += yinDao_.CalculateSize(_repeated_yinDao_codec);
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
            bagItems_.AddEntriesFrom(input, _repeated_bagItems_codec);
            break;
          }
          case 16: {
            Diamond = input.ReadInt64();
            break;
          }
          case 24: {
            MaxActionSeq = input.ReadInt64();
            break;
          }
          case 34: {
            // As in the login reply, a StageInfo seen again is merged into the one already built.
            if (stageInfo_ == null) {
              stageInfo_ = new global::PAccount.StageInfo();
            }
            input.ReadMessage(stageInfo_);
            break;
          }
          case 42:
          case 40: {
            yinDao_.AddEntriesFrom(input, _repeated_yinDao_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A reply with two repeated fields, MsgIdAll and RequestAll, and the int64 Wtime.
  /// </summary>
  public sealed class STC_Ping_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Ping_MSG> _parser = new pb::MessageParser<STC_Ping_MSG>(() => new STC_Ping_MSG());

    public static pb::MessageParser<STC_Ping_MSG> Parser { get { return _parser; } }

    public const int MsgIdAllFieldNumber = 1;
    /// <summary>
    /// MsgIdAll is a packed int32 list under tag 10. MergeFrom also accepts tag 8 for values sent
    /// unpacked.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_msgIdAll_codec
        = pb::FieldCodec.ForInt32(10);
    private readonly pbc::RepeatedField<int> msgIdAll_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> MsgIdAll {
      get { return msgIdAll_; }
    }

    public const int RequestAllFieldNumber = 2;
    /// <summary>
    /// ForBytes(18) writes each ByteString as its own tag 18, a length and the bytes, because bytes
    /// fields are never packed.
    /// </summary>
    private static readonly pb::FieldCodec<pb::ByteString> _repeated_requestAll_codec
        = pb::FieldCodec.ForBytes(18);
    /// <summary>
    /// RequestAll holds raw ByteString values, and this class does not parse their contents.
    /// </summary>
    private readonly pbc::RepeatedField<pb::ByteString> requestAll_ = new pbc::RepeatedField<pb::ByteString>();
    public pbc::RepeatedField<pb::ByteString> RequestAll {
      get { return requestAll_; }
    }

    public const int WtimeFieldNumber = 3;
    private long wtime_;
    public long Wtime {
      get { return wtime_; }
      set {
        wtime_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // With both lists empty and Wtime 0, WriteTo writes nothing and the body is zero bytes.
      msgIdAll_.WriteTo(output, _repeated_msgIdAll_codec);
      requestAll_.WriteTo(output, _repeated_requestAll_codec);
      if (Wtime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Wtime);
      }
    }

    public int CalculateSize() {
      int size = 0;
      size += msgIdAll_.CalculateSize(_repeated_msgIdAll_codec);
      size += requestAll_.CalculateSize(_repeated_requestAll_codec);
      if (Wtime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Wtime);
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
          case 10:
          case 8: {
            msgIdAll_.AddEntriesFrom(input, _repeated_msgIdAll_codec);
            break;
          }
          case 18: {
            // Each tag 18 adds one ByteString. The list keeps arrival order, and this code does
            // not match it against MsgIdAll.
            requestAll_.AddEntriesFrom(input, _repeated_requestAll_codec);
            break;
          }
          case 24: {
            Wtime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two fields: Host, a string under tag 10, and Status, an int32 under tag 16.
  /// </summary>
  public sealed class STC_UnionServer_Info_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_UnionServer_Info_MSG> _parser = new pb::MessageParser<STC_UnionServer_Info_MSG>(() => new STC_UnionServer_Info_MSG());

    public static pb::MessageParser<STC_UnionServer_Info_MSG> Parser { get { return _parser; } }

    public const int HostFieldNumber = 1;
    private string host_ = "";
    public string Host {
      get { return host_; }
      set {
        host_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int StatusFieldNumber = 2;
    private int status_;
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Host.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Host);
      }
      // Status 0 is left out, so a reply with only Host set reads back with Status 0.
      if (Status != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Status);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Host.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Host);
      }
      // Status 2 adds tag 16 and one value byte, 2 bytes in all. Host "ab" adds 1 + 1 + 2 = 4, for
      // a 6-byte body.
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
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
            // ReadString decodes the length-prefixed bytes as UTF-8 before the setter stores them.
            Host = input.ReadString();
            break;
          }
          case 16: {
            Status = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
