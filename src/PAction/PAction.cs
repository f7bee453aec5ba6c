/*
 * Defines three protobuf messages: Action holds an operation code, a sequence number and four
 * 64-bit values, CTS_Action_MSG batches any number of Actions, and STC_Action_MSG carries an error
 * code and a MaxSeq value. Each message has three methods that must agree on tags and on which
 * fields they skip: WriteTo encodes the message onto a stream, CalculateSize predicts that
 * encoding's byte length, and MergeFrom fills the message from a stream. Fields equal to zero are
 * never written, so a reader cannot tell an explicit zero from an absent field. CTS_Action_MSG
 * nests each Action as a length-prefixed submessage and hands its encoding and decoding to Action
 * through the shared Parser.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PAction {

  #region Messages
  /// <summary>
  /// One operation entry whose six fields are all varints, so a default-constructed Action encodes
  /// to zero bytes.
  /// </summary>
  public sealed class Action : pb::IMessage {
    /// <summary>
    /// Each parse creates a fresh Action through the lambda and then fills it with MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Action> _parser = new pb::MessageParser<Action>(() => new Action());

    public static pb::MessageParser<Action> Parser { get { return _parser; } }

    public const int OperationFieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the value WriteTo treats as absent; any other integer is
    /// written as is, including one outside the declared Oper members.
    /// </summary>
    private global::PAction.Oper operation_ = 0;
    public global::PAction.Oper Operation {
      get { return operation_; }
      set {
        operation_ = value;
      }
    }

    public const int SeqFieldNumber = 2;
    private long seq_;
    public long Seq {
      get { return seq_; }
      set {
        seq_ = value;
      }
    }

    public const int Value1FieldNumber = 3;
    private long value1_;
    public long Value1 {
      get { return value1_; }
      set {
        value1_ = value;
      }
    }

    public const int Value2FieldNumber = 4;
    private long value2_;
    public long Value2 {
      get { return value2_; }
      set {
        value2_ = value;
      }
    }

    public const int Value3FieldNumber = 5;
    private long value3_;
    public long Value3 {
      get { return value3_; }
      set {
        value3_ = value;
      }
    }

    public const int Value4FieldNumber = 6;
    private long value4_;
    public long Value4 {
      get { return value4_; }
      set {
        value4_ = value;
      }
    }

    /// <summary>
    /// Emits fields in ascending field-number order; each raw tag is field number * 8 + wire type
    /// 0, e.g. field 6 gives 48.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Operation != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Operation);
      }
      if (Seq != 0L) {
        output.WriteRawTag(16);
        // int64 is not zigzag-encoded, so a negative Seq takes the full ten-byte varint.
        output.WriteInt64(Seq);
      }
      if (Value1 != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Value1);
      }
      if (Value2 != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Value2);
      }
      if (Value3 != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(Value3);
      }
      if (Value4 != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(Value4);
      }
    }

    /// <summary>
    /// Must mirror WriteTo exactly: the 1 counts the single-byte tag, since every tag here is below
    /// 128, and the helper counts the varint; e.g. Seq = 300 adds 1 + 2 = 3 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Operation != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Operation);
      }
      if (Seq != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Seq);
      }
      if (Value1 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Value1);
      }
      if (Value2 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Value2);
      }
      if (Value3 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Value3);
      }
      if (Value4 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Value4);
      }
      return size;
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at end of input; a repeated tag overwrites the earlier
    /// value, and fields that never appear keep whatever value the object already had.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped rather than rejected, so input carrying extra fields still
            // parses.
            input.SkipLastField();
            break;
          case 8: {
            // The int is cast without a range check, so an unrecognised operation number survives
            // as an undeclared Oper value.
            operation_ = (global::PAction.Oper) input.ReadEnum();
            break;
          }
          case 16: {
            Seq = input.ReadInt64();
            break;
          }
          case 24: {
            Value1 = input.ReadInt64();
            break;
          }
          case 32: {
            Value2 = input.ReadInt64();
            break;
          }
          case 40: {
            Value3 = input.ReadInt64();
            break;
          }
          case 48: {
            Value4 = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Batch wrapper whose only field is a list of Actions.
  /// </summary>
  public sealed class CTS_Action_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Action_MSG> _parser = new pb::MessageParser<CTS_Action_MSG>(() => new CTS_Action_MSG());

    public static pb::MessageParser<CTS_Action_MSG> Parser { get { return _parser; } }

    public const int ActionsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2, length-delimited: each Action goes out as tag, byte
    /// length, then its own encoding.
    /// </summary>
    private static readonly pb::FieldCodec<global::PAction.Action> _repeated_actions_codec
        = pb::FieldCodec.ForMessage(10, global::PAction.Action.Parser);
    /// <summary>
    /// The field is readonly and exposed without a setter, so the list is never null and callers
    /// add or clear entries in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::PAction.Action> actions_ = new pbc::RepeatedField<global::PAction.Action>();
    public pbc::RepeatedField<global::PAction.Action> Actions {
      get { return actions_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so an empty batch encodes to zero bytes.
      actions_.WriteTo(output, _repeated_actions_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += actions_.CalculateSize(_repeated_actions_codec);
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
            // Appends rather than replaces, so merging the same bytes twice doubles the list.
            actions_.AddEntriesFrom(input, _repeated_actions_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two scalar fields, ErrorCode in field 1 and MaxSeq in field 2, each omitted when zero.
  /// </summary>
  public sealed class STC_Action_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Action_MSG> _parser = new pb::MessageParser<STC_Action_MSG>(() => new STC_Action_MSG());

    public static pb::MessageParser<STC_Action_MSG> Parser { get { return _parser; } }

    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MaxSeqFieldNumber = 2;
    private long maxSeq_;
    public long MaxSeq {
      get { return maxSeq_; }
      set {
        maxSeq_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        // WriteInt32 sign-extends, so a negative ErrorCode takes ten bytes on the wire, and
        // ComputeInt32Size reports the same 10.
        output.WriteInt32(ErrorCode);
      }
      if (MaxSeq != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(MaxSeq);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (MaxSeq != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxSeq);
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
            MaxSeq = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
