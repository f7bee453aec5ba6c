/*
 * Defines protobuf message classes in matched sets: each CTS_ class has an STC_ class with the
 * same suffix, and HongBaoDangWei appears as the repeated element inside
 * STC_HongBao_Get_DangWei_MSG. Every class implements pb::IMessage by hand with three methods that
 * must agree. WriteTo emits the non-default fields in field-number order, and CalculateSize
 * predicts exactly how many bytes WriteTo will emit. MergeFrom reads tags until end of input and
 * assigns each known field. Fields left at zero or false are never written, so a reader sees them
 * as absent and keeps its own default.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PHongBao {

  #region Messages
  /// <summary>
  /// Carries one int32, StageId, as field 1; with StageId at 0 the encoded message is empty, zero
  /// bytes long.
  /// </summary>
  public sealed class CTS_HongBao_Enter_Stage_MSG : pb::IMessage {
    /// <summary>
    /// Static and shared by all callers, but the factory lambda gives each parse its own new
    /// instance, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<CTS_HongBao_Enter_Stage_MSG> _parser = new pb::MessageParser<CTS_HongBao_Enter_Stage_MSG>(() => new CTS_HongBao_Enter_Stage_MSG());

    public static pb::MessageParser<CTS_HongBao_Enter_Stage_MSG> Parser { get { return _parser; } }

    /// <summary>
    /// Field 1 with varint wire type gives tag (1 &lt;&lt; 3) | 0 = 8, the literal used in WriteTo
    /// and MergeFrom below; renumbering the field means changing those literals too.
    /// </summary>
    public const int StageIdFieldNumber = 1;
    private int stageId_;
    public int StageId {
      get { return stageId_; }
      // No range check: negative values are accepted and, as int32 varints, take ten bytes on the
      // wire.
      set {
        stageId_ = value;
      }
    }

    /// <summary>
    /// Skips the field when it is 0, following the proto3 rule that defaults are not sent; the tag
    /// byte has to come before the value so a reader knows which field follows.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (StageId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(StageId);
      }
    }

    /// <summary>
    /// Must test the same condition as WriteTo, or buffers sized from it will be wrong. Example:
    /// StageId 300 is the varint 0xAC 0x02, two bytes, plus one tag byte gives 3; StageId -1 gives
    /// 1 + 10 = 11.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (StageId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StageId);
      }
      return size;
    }

    /// <summary>
    /// Loops until ReadTag returns 0, which marks the end of input. A repeated tag 8 overwrites the
    /// earlier value, so the last one wins; a field absent from the input leaves the current value
    /// untouched, which is why this merges rather than resets.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags, including field 1 sent with another wire type, are skipped and dropped
          // rather than kept, so writing the message back out loses them.
          default:
            input.SkipLastField();
            break;
          case 8: {
            StageId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One int32, NotUse, at field 1 with tag 8; left at 0 it encodes to an empty message.
  /// </summary>
  public sealed class CTS_HongBao_Get_CunQianGuan_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_HongBao_Get_CunQianGuan_MSG> _parser = new pb::MessageParser<CTS_HongBao_Get_CunQianGuan_MSG>(() => new CTS_HongBao_Get_CunQianGuan_MSG());

    public static pb::MessageParser<CTS_HongBao_Get_CunQianGuan_MSG> Parser { get { return _parser; } }

    public const int NotUseFieldNumber = 1;
    private int notUse_;
    public int NotUse {
      get { return notUse_; }
      set {
        notUse_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotUse != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotUse);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotUse != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotUse);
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
            NotUse = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Its wire layout is identical to CTS_HongBao_Get_CunQianGuan_MSG, so bytes from one parse
  /// cleanly as the other; only the type a receiver chooses tells them apart.
  /// </summary>
  public sealed class CTS_HongBao_Get_DangWei_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_HongBao_Get_DangWei_MSG> _parser = new pb::MessageParser<CTS_HongBao_Get_DangWei_MSG>(() => new CTS_HongBao_Get_DangWei_MSG());

    public static pb::MessageParser<CTS_HongBao_Get_DangWei_MSG> Parser { get { return _parser; } }

    public const int NotUseFieldNumber = 1;
    private int notUse_;
    public int NotUse {
      get { return notUse_; }
      set {
        notUse_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotUse != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotUse);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotUse != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotUse);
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
            NotUse = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Pairs a list of int32 values at field 1 with a HongBaoType enum at field 2.
  /// </summary>
  public sealed class CTS_HongBao_Get_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_HongBao_Get_MSG> _parser = new pb::MessageParser<CTS_HongBao_Get_MSG>(() => new CTS_HongBao_Get_MSG());

    public static pb::MessageParser<CTS_HongBao_Get_MSG> Parser { get { return _parser; } }

    public const int ParamsFieldNumber = 1;
    /// <summary>
    /// ForInt32(10) makes a codec with tag 10, field 1 with the length-delimited wire type, so the
    /// list is written packed: one tag, one byte count, then the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_params_codec
        = pb::FieldCodec.ForInt32(10);
    /// <summary>
    /// Readonly with no setter, so callers fill it with Add rather than replacing it; an empty list
    /// writes nothing at all.
    /// </summary>
    private readonly pbc::RepeatedField<int> params_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> Params {
      get { return params_; }
    }

    public const int TypeFieldNumber = 2;
    /// <summary>
    /// Starts at numeric 0, which is also the value WriteTo skips, so a receiver cannot tell an
    /// explicit 0 from an unset Type.
    /// </summary>
    private global::PHongBao.HongBaoType type_ = 0;
    public global::PHongBao.HongBaoType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Written before Type to keep field-number order. Example: Params [1, 2] with Type 0 writes
      // 0x0A 0x02 0x01 0x02, four bytes.
      params_.WriteTo(output, _repeated_params_codec);
      if (Type != 0) {
        output.WriteRawTag(16);
        // The enum goes on the wire as its integer value, using the same varint encoding as an
        // int32.
        output.WriteEnum((int) Type);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // For the packed form this already counts the tag and the length prefix, so no extra 1 is
      // added here, unlike the scalar fields.
      size += params_.CalculateSize(_repeated_params_codec);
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
          // Both tags land here: 10 for a packed list and 8 for values sent one per tag, so either
          // encoding of field 1 parses. Entries are appended, so merging the same bytes twice
          // doubles the list.
          case 10:
          case 8: {
            params_.AddEntriesFrom(input, _repeated_params_codec);
            break;
          }
          case 16: {
            // Assigned through a cast without checking membership, so an integer with no matching
            // enum member is kept as that number.
            type_ = (global::PHongBao.HongBaoType) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One int32, NotUse, at field 1 with tag 8, encoded the same way as the other single-field CTS_
  /// messages.
  /// </summary>
  public sealed class CTS_HongBao_Get_YuE_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_HongBao_Get_YuE_MSG> _parser = new pb::MessageParser<CTS_HongBao_Get_YuE_MSG>(() => new CTS_HongBao_Get_YuE_MSG());

    public static pb::MessageParser<CTS_HongBao_Get_YuE_MSG> Parser { get { return _parser; } }

    public const int NotUseFieldNumber = 1;
    private int notUse_;
    public int NotUse {
      get { return notUse_; }
      set {
        notUse_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (NotUse != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NotUse);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotUse != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotUse);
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
            NotUse = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// DangWeiId is a plain int32 at field 1, not a nested HongBaoDangWei; a value of 0 produces an
  /// empty message, so 0 and absent look the same.
  /// </summary>
  public sealed class CTS_HongBao_Ti_Xian_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_HongBao_Ti_Xian_MSG> _parser = new pb::MessageParser<CTS_HongBao_Ti_Xian_MSG>(() => new CTS_HongBao_Ti_Xian_MSG());

    public static pb::MessageParser<CTS_HongBao_Ti_Xian_MSG> Parser { get { return _parser; } }

    public const int DangWeiIdFieldNumber = 1;
    private int dangWeiId_;
    public int DangWeiId {
      get { return dangWeiId_; }
      set {
        dangWeiId_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (DangWeiId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(DangWeiId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (DangWeiId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DangWeiId);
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
            DangWeiId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Element type of the DangWei list in STC_HongBao_Get_DangWei_MSG, holding four scalar fields
  /// numbered 1 to 4; inside the parent each element is encoded as its own length-prefixed block.
  /// </summary>
  public sealed class HongBaoDangWei : pb::IMessage {
    private static readonly pb::MessageParser<HongBaoDangWei> _parser = new pb::MessageParser<HongBaoDangWei>(() => new HongBaoDangWei());

    public static pb::MessageParser<HongBaoDangWei> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>
    /// Field 2 with varint wire type gives tag 16; Money and OpenLevel follow the same rule with
    /// tags 24 and 32.
    /// </summary>
    public const int IsNewFieldNumber = 2;
    private bool isNew_;
    public bool IsNew {
      get { return isNew_; }
      set {
        isNew_ = value;
      }
    }

    public const int MoneyFieldNumber = 3;
    private int money_;
    public int Money {
      get { return money_; }
      set {
        money_ = value;
      }
    }

    public const int OpenLevelFieldNumber = 4;
    private int openLevel_;
    public int OpenLevel {
      get { return openLevel_; }
      set {
        openLevel_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // Only true is written; false is the default and costs no bytes.
      if (IsNew != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsNew);
      }
      if (Money != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Money);
      }
      if (OpenLevel != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(OpenLevel);
      }
    }

    /// <summary>
    /// A bool always takes one value byte, hence the constant 1 + 1. Example: Id 5, IsNew true,
    /// Money 100, OpenLevel 0 gives 2 + 2 + 2 + 0 = 6 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (IsNew != false) {
        size += 1 + 1;
      }
      if (Money != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Money);
      }
      if (OpenLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OpenLevel);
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
          case 16: {
            // ReadBool treats any nonzero varint as true.
            IsNew = input.ReadBool();
            break;
          }
          case 24: {
            Money = input.ReadInt32();
            break;
          }
          case 32: {
            OpenLevel = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds four int32 values at fields 1 to 4 with tags 8, 16, 24 and 32; any value at 0 is omitted
  /// and reads back as 0.
  /// </summary>
  public sealed class STC_HongBao_Enter_Stage_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_HongBao_Enter_Stage_MSG> _parser = new pb::MessageParser<STC_HongBao_Enter_Stage_MSG>(() => new STC_HongBao_Enter_Stage_MSG());

    public static pb::MessageParser<STC_HongBao_Enter_Stage_MSG> Parser { get { return _parser; } }

    public const int DissQiuAmountFieldNumber = 1;
    private int dissQiuAmount_;
    public int DissQiuAmount {
      get { return dissQiuAmount_; }
      set {
        dissQiuAmount_ = value;
      }
    }

    public const int MoRenTeShuHongBaoFieldNumber = 2;
    private int moRenTeShuHongBao_;
    public int MoRenTeShuHongBao {
      get { return moRenTeShuHongBao_; }
      set {
        moRenTeShuHongBao_ = value;
      }
    }

    public const int TongGuanAmountFieldNumber = 3;
    private int tongGuanAmount_;
    public int TongGuanAmount {
      get { return tongGuanAmount_; }
      set {
        tongGuanAmount_ = value;
      }
    }

    public const int YuanSuAmountFieldNumber = 4;
    private int yuanSuAmount_;
    public int YuanSuAmount {
      get { return yuanSuAmount_; }
      set {
        yuanSuAmount_ = value;
      }
    }

    /// <summary>
    /// Fields go out in number order, but MergeFrom accepts them in any order because it switches
    /// on each tag as it arrives.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (DissQiuAmount != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(DissQiuAmount);
      }
      if (MoRenTeShuHongBao != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MoRenTeShuHongBao);
      }
      if (TongGuanAmount != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(TongGuanAmount);
      }
      if (YuanSuAmount != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(YuanSuAmount);
      }
    }

    /// <summary>
    /// Each nonzero field costs one tag byte plus its varint length: 1 to 5 bytes for values from 0
    /// to int.MaxValue, and 10 for negatives.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (DissQiuAmount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DissQiuAmount);
      }
      if (MoRenTeShuHongBao != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MoRenTeShuHongBao);
      }
      if (TongGuanAmount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TongGuanAmount);
      }
      if (YuanSuAmount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(YuanSuAmount);
      }
      return size;
    }

    /// <summary>
    /// The case labels are field numbers shifted left by three with wire type 0: 1→8, 2→16, 3→24,
    /// 4→32.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            DissQiuAmount = input.ReadInt32();
            break;
          }
          case 16: {
            MoRenTeShuHongBao = input.ReadInt32();
            break;
          }
          case 24: {
            TongGuanAmount = input.ReadInt32();
            break;
          }
          case 32: {
            YuanSuAmount = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// ErrorCode at field 1 and Money at field 2, both int32 varints.
  /// </summary>
  public sealed class STC_HongBao_Get_CunQianGuan_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_HongBao_Get_CunQianGuan_MSG> _parser = new pb::MessageParser<STC_HongBao_Get_CunQianGuan_MSG>(() => new STC_HongBao_Get_CunQianGuan_MSG());

    public static pb::MessageParser<STC_HongBao_Get_CunQianGuan_MSG> Parser { get { return _parser; } }

    /// <summary>
    /// An ErrorCode of 0 is not sent, so a message with code 0 and one with no code set are
    /// identical on the wire.
    /// </summary>
    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MoneyFieldNumber = 2;
    private int money_;
    public int Money {
      get { return money_; }
      set {
        money_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (Money != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Money);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (Money != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Money);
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
            Money = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a list of HongBaoDangWei elements at field 1 and an int32 ErrorCode at field 2.
  /// </summary>
  public sealed class STC_HongBao_Get_DangWei_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_HongBao_Get_DangWei_MSG> _parser = new pb::MessageParser<STC_HongBao_Get_DangWei_MSG>(() => new STC_HongBao_Get_DangWei_MSG());

    public static pb::MessageParser<STC_HongBao_Get_DangWei_MSG> Parser { get { return _parser; } }

    public const int DangWeiFieldNumber = 1;
    /// <summary>
    /// ForMessage(10, ...) writes each element under its own tag 10 with a length prefix and parses
    /// each block with HongBaoDangWei.Parser; unlike packed scalars, the tag repeats for every
    /// element.
    /// </summary>
    private static readonly pb::FieldCodec<global::PHongBao.HongBaoDangWei> _repeated_dangWei_codec
        = pb::FieldCodec.ForMessage(10, global::PHongBao.HongBaoDangWei.Parser);
    private readonly pbc::RepeatedField<global::PHongBao.HongBaoDangWei> dangWei_ = new pbc::RepeatedField<global::PHongBao.HongBaoDangWei>();
    public pbc::RepeatedField<global::PHongBao.HongBaoDangWei> DangWei {
      get { return dangWei_; }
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
      // Writes one tagged block per element, in list order. An element whose fields are all
      // default still emits its tag and a zero length, so the element count survives a round trip.
      dangWei_.WriteTo(output, _repeated_dangWei_codec);
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Counts every element's tag, length prefix and body, reaching HongBaoDangWei.CalculateSize
      // through the codec.
      size += dangWei_.CalculateSize(_repeated_dangWei_codec);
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
            // Each tag 10 adds one element to the end of the list and keeps existing ones, so
            // parsing into a reused instance appends rather than replaces.
            dangWei_.AddEntriesFrom(input, _repeated_dangWei_codec);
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
  /// Same layout as STC_HongBao_Get_CunQianGuan_MSG (ErrorCode at tag 8, Money at tag 16), so their
  /// bytes are interchangeable.
  /// </summary>
  public sealed class STC_HongBao_Get_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_HongBao_Get_MSG> _parser = new pb::MessageParser<STC_HongBao_Get_MSG>(() => new STC_HongBao_Get_MSG());

    public static pb::MessageParser<STC_HongBao_Get_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MoneyFieldNumber = 2;
    private int money_;
    public int Money {
      get { return money_; }
      set {
        money_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      if (Money != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Money);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (Money != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Money);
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
            Money = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Mixes widths: AvailableBalance and ProcessingAmount are int64, while CunQianGuan and ErrorCode
  /// are int32.
  /// </summary>
  public sealed class STC_HongBao_Get_YuE_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_HongBao_Get_YuE_MSG> _parser = new pb::MessageParser<STC_HongBao_Get_YuE_MSG>(() => new STC_HongBao_Get_YuE_MSG());

    public static pb::MessageParser<STC_HongBao_Get_YuE_MSG> Parser { get { return _parser; } }

    public const int AvailableBalanceFieldNumber = 1;
    /// <summary>
    /// A long, so values beyond the int range fit; an int64 varint takes up to 10 bytes.
    /// </summary>
    private long availableBalance_;
    public long AvailableBalance {
      get { return availableBalance_; }
      set {
        availableBalance_ = value;
      }
    }

    public const int CunQianGuanFieldNumber = 2;
    private int cunQianGuan_;
    public int CunQianGuan {
      get { return cunQianGuan_; }
      set {
        cunQianGuan_ = value;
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

    public const int ProcessingAmountFieldNumber = 4;
    private long processingAmount_;
    public long ProcessingAmount {
      get { return processingAmount_; }
      set {
        processingAmount_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Compared with 0L because the field is a long; only exactly zero is skipped.
      if (AvailableBalance != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(AvailableBalance);
      }
      if (CunQianGuan != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CunQianGuan);
      }
      if (ErrorCode != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ErrorCode);
      }
      if (ProcessingAmount != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(ProcessingAmount);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (AvailableBalance != 0L) {
        // Uses the int64 size function to match WriteInt64. Example: AvailableBalance
        // 5,000,000,000 needs 33 bits, so 5 varint bytes, plus one tag byte gives 6.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(AvailableBalance);
      }
      if (CunQianGuan != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CunQianGuan);
      }
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (ProcessingAmount != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ProcessingAmount);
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
            // Must stay ReadInt64 to match WriteInt64 and the long field; a 32-bit read would drop
            // the high bits of large values.
            AvailableBalance = input.ReadInt64();
            break;
          }
          case 16: {
            CunQianGuan = input.ReadInt32();
            break;
          }
          case 24: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 32: {
            ProcessingAmount = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// ErrorCode as an int32 at field 1 and IsSuccess as a bool at field 2.
  /// </summary>
  public sealed class STC_HongBao_Ti_Xian_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_HongBao_Ti_Xian_MSG> _parser = new pb::MessageParser<STC_HongBao_Ti_Xian_MSG>(() => new STC_HongBao_Ti_Xian_MSG());

    public static pb::MessageParser<STC_HongBao_Ti_Xian_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int IsSuccessFieldNumber = 2;
    private bool isSuccess_;
    public bool IsSuccess {
      get { return isSuccess_; }
      set {
        isSuccess_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      // A false IsSuccess is omitted, so an empty message decodes as ErrorCode 0 with IsSuccess
      // false.
      if (IsSuccess != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsSuccess);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (IsSuccess != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Decodes IsSuccess with ReadBool, so any nonzero varint under tag 16 counts as true; as in
    /// the other classes, unknown tags are skipped.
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
            IsSuccess = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
