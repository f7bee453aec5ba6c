/*
 * Protocol Buffers message classes for the account protocol: a client-to-server envelope with an
 * account, message ids and raw request bytes; a server-to-client envelope with an error code,
 * message ids, raw response bytes and a MaxSeq; and a StageInfo record. Each class encodes itself
 * with WriteTo, gives its exact encoded length with CalculateSize, and reads with MergeFrom. These
 * three methods must agree on the same tag numbers. A tag is the field number shifted left by 3
 * bits, ORed with the wire type.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PAccount {

  #region Messages
  public sealed class CTS_Protocol_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_Protocol_MSG> _parser = new pb::MessageParser<CTS_Protocol_MSG>(() => new CTS_Protocol_MSG());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<CTS_Protocol_MSG> Parser { get { return _parser; } }


    /// <summary>
    /// The account is written under tag 10, which is field 1 with wire type 2 (length-delimited),
    /// because it is a nested message.
    /// </summary>
    public const int AccountFieldNumber = 1;
    private PDef.Account account_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public PDef.Account Account {
      get { return account_; }
      set {
        account_ = value;
      }
    }

    public const int MsgIdAllFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2, so WriteTo emits the ids as one packed length-delimited
    /// block.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_msgIdAll_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> msgIdAll_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<int> MsgIdAll {
      get { return msgIdAll_; }
    }

    public const int RequestAllFieldNumber = 3;
    private static readonly pb::FieldCodec<pb::ByteString> _repeated_requestAll_codec
        = pb::FieldCodec.ForBytes(26);
    private readonly pbc::RepeatedField<pb::ByteString> requestAll_ = new pbc::RepeatedField<pb::ByteString>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<pb::ByteString> RequestAll {
      get { return requestAll_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // A null account writes nothing, so a reader sees the field as absent.
      if (account_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Account);
      }
      msgIdAll_.WriteTo(output, _repeated_msgIdAll_codec);
      requestAll_.WriteTo(output, _repeated_requestAll_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (account_ != null) {
        // The 1 counts the single tag byte, since every tag here is below 128. ComputeMessageSize
        // includes the nested message's length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Account);
      }
      size += msgIdAll_.CalculateSize(_repeated_msgIdAll_codec);
      size += requestAll_.CalculateSize(_repeated_requestAll_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped, not kept, so fields this class does not know are lost when a
          // message is re-encoded.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // An account that already exists is merged into rather than replaced, so calling
            // MergeFrom twice combines both inputs.
            if (account_ == null) {
              account_ = new PDef.Account();
            }
            input.ReadMessage(account_);
            break;
          }
          // Tag 16 is field 2 as plain varints and tag 18 is the packed form. Both are accepted,
          // and entries are appended to whatever the list already holds.
          case 18:
          case 16: {
            msgIdAll_.AddEntriesFrom(input, _repeated_msgIdAll_codec);
            break;
          }
          case 26: {
            requestAll_.AddEntriesFrom(input, _repeated_requestAll_codec);
            break;
          }
        }
      }
    }

  }

  public sealed class STC_Protocol_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_Protocol_MSG> _parser = new pb::MessageParser<STC_Protocol_MSG>(() => new STC_Protocol_MSG());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<STC_Protocol_MSG> Parser { get { return _parser; } }


    /// <summary>
    /// The error code is a plain varint under tag 8, which is field 1 with wire type 0.
    /// </summary>
    public const int ErrorCodeFieldNumber = 1;
    private int errorCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int MsgIdAllFieldNumber = 2;
    private static readonly pb::FieldCodec<int> _repeated_msgIdAll_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> msgIdAll_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<int> MsgIdAll {
      get { return msgIdAll_; }
    }

    public const int ResponseAllFieldNumber = 3;
    private static readonly pb::FieldCodec<pb::ByteString> _repeated_responseAll_codec
        = pb::FieldCodec.ForBytes(26);
    private readonly pbc::RepeatedField<pb::ByteString> responseAll_ = new pbc::RepeatedField<pb::ByteString>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<pb::ByteString> ResponseAll {
      get { return responseAll_; }
    }

    /// <summary>
    /// MaxSeq uses tag 32, which is field 4 with wire type 0 (varint).
    /// </summary>
    public const int MaxSeqFieldNumber = 4;
    private int maxSeq_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int MaxSeq {
      get { return maxSeq_; }
      set {
        maxSeq_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero scalar is not written at all, and a reader then gets 0 back, so zero and absent
      // look the same.
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ErrorCode);
      }
      msgIdAll_.WriteTo(output, _repeated_msgIdAll_codec);
      responseAll_.WriteTo(output, _repeated_responseAll_codec);
      if (MaxSeq != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxSeq);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // An ErrorCode of 300 takes two varint bytes plus one tag byte, which adds 3. Negative
      // values encode as 10 varint bytes.
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      size += msgIdAll_.CalculateSize(_repeated_msgIdAll_codec);
      size += responseAll_.CalculateSize(_repeated_responseAll_codec);
      if (MaxSeq != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxSeq);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Scalar tags overwrite the value read earlier, while repeated fields keep appending.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 18:
          case 16: {
            msgIdAll_.AddEntriesFrom(input, _repeated_msgIdAll_codec);
            break;
          }
          case 26: {
            responseAll_.AddEntriesFrom(input, _repeated_responseAll_codec);
            break;
          }
          case 32: {
            MaxSeq = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed class StageInfo : pb::IMessage {
    private static readonly pb::MessageParser<StageInfo> _parser = new pb::MessageParser<StageInfo>(() => new StageInfo());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<StageInfo> Parser { get { return _parser; } }


    /// <summary>
    /// Fields 1 to 5 are int32 varints under tags 8, 16, 24, 32 and 40.
    /// </summary>
    public const int CurrentLevelFieldNumber = 1;
    private int currentLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CurrentLevel {
      get { return currentLevel_; }
      set {
        currentLevel_ = value;
      }
    }

    public const int TotalHuangStarFieldNumber = 2;
    private int totalHuangStar_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TotalHuangStar {
      get { return totalHuangStar_; }
      set {
        totalHuangStar_ = value;
      }
    }

    public const int TotalZiStarFieldNumber = 3;
    private int totalZiStar_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TotalZiStar {
      get { return totalZiStar_; }
      set {
        totalZiStar_ = value;
      }
    }

    public const int TotalCostHuangStarFieldNumber = 4;
    private int totalCostHuangStar_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TotalCostHuangStar {
      get { return totalCostHuangStar_; }
      set {
        totalCostHuangStar_ = value;
      }
    }

    public const int TotalCostZiStarFieldNumber = 5;
    private int totalCostZiStar_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TotalCostZiStar {
      get { return totalCostZiStar_; }
      set {
        totalCostZiStar_ = value;
      }
    }

    public const int OneStarStageFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 with wire type 2 (packed); the unpacked form is 48.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_oneStarStage_codec
        = pb::FieldCodec.ForInt32(50);
    private readonly pbc::RepeatedField<int> oneStarStage_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<int> OneStarStage {
      get { return oneStarStage_; }
    }

    public const int TwoStarStageFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7 with wire type 2 (packed); the unpacked form is 56.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_twoStarStage_codec
        = pb::FieldCodec.ForInt32(58);
    private readonly pbc::RepeatedField<int> twoStarStage_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<int> TwoStarStage {
      get { return twoStarStage_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order, and any that equal 0 are omitted.
      if (CurrentLevel != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CurrentLevel);
      }
      if (TotalHuangStar != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TotalHuangStar);
      }
      if (TotalZiStar != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(TotalZiStar);
      }
      if (TotalCostHuangStar != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TotalCostHuangStar);
      }
      if (TotalCostZiStar != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TotalCostZiStar);
      }
      oneStarStage_.WriteTo(output, _repeated_oneStarStage_codec);
      twoStarStage_.WriteTo(output, _repeated_twoStarStage_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (CurrentLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentLevel);
      }
      if (TotalHuangStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalHuangStar);
      }
      if (TotalZiStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalZiStar);
      }
      if (TotalCostHuangStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalCostHuangStar);
      }
      if (TotalCostZiStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalCostZiStar);
      }
      // An empty repeated field adds nothing to the size, matching WriteTo, which writes nothing
      // for it.
      size += oneStarStage_.CalculateSize(_repeated_oneStarStage_codec);
      size += twoStarStage_.CalculateSize(_repeated_twoStarStage_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            CurrentLevel = input.ReadInt32();
            break;
          }
          case 16: {
            TotalHuangStar = input.ReadInt32();
            break;
          }
          case 24: {
            TotalZiStar = input.ReadInt32();
            break;
          }
          case 32: {
            TotalCostHuangStar = input.ReadInt32();
            break;
          }
          case 40: {
            TotalCostZiStar = input.ReadInt32();
            break;
          }
          // Both the packed and unpacked encodings of field 6 land in the same list, so senders
          // may use either form.
          case 50:
          case 48: {
            oneStarStage_.AddEntriesFrom(input, _repeated_oneStarStage_codec);
            break;
          }
          // The same rule applies to field 7: tags 58 and 56 both append to twoStarStage_.
          case 58:
          case 56: {
            twoStarStage_.AddEntriesFrom(input, _repeated_twoStarStage_codec);
            break;
          }
        }
      }
    }

  }

  #endregion


}

#endregion Designer generated code
