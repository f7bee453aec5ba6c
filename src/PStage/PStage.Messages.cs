/*
 * Serializes one message type to and from protobuf wire format: a repeated list of PDef.DItem as
 * field 1, plus two int32 fields, ErrorCode (2) and StagePhaseId (3). WriteTo emits the fields in
 * field-number order and leaves out zero scalars. CalculateSize counts exactly the bytes WriteTo
 * would emit. MergeFrom reads tags until the input ends and routes each one to its field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PStage {

  #region Messages
  public sealed class STC_StagePhaseAwardGet_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_StagePhaseAwardGet_MSG> _parser = new pb::MessageParser<STC_StagePhaseAwardGet_MSG>(() => new STC_StagePhaseAwardGet_MSG());

    public static pb::MessageParser<STC_StagePhaseAwardGet_MSG> Parser { get { return _parser; } }

    public const int AwardItemsFieldNumber = 1;
    /// <summary>
    /// The codec is tied to tag 10 (field 1, wire type 2) and builds each element through
    /// DItem.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_awardItems_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> awardItems_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> AwardItems {
      get { return awardItems_; }
    }

    public const int ErrorCodeFieldNumber = 2;
    private int errorCode_;
    public int ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    public const int StagePhaseIdFieldNumber = 3;
    private int stagePhaseId_;
    public int StagePhaseId {
      get { return stagePhaseId_; }
      set {
        stagePhaseId_ = value;
      }
    }

    /// <summary>
    /// Each AwardItems element gets its own tag 10 and length prefix, and an empty list writes
    /// nothing. ErrorCode 0 and StagePhaseId 0 are left out, so a reader gets 0 either way.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      awardItems_.WriteTo(output, _repeated_awardItems_codec);
      if (ErrorCode != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ErrorCode);
      }
      if (StagePhaseId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(StagePhaseId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      size += awardItems_.CalculateSize(_repeated_awardItems_codec);
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
      }
      if (StagePhaseId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StagePhaseId);
      }
      return size;
    }

    /// <summary>
    /// Merges into the current state. Each tag 10 appends one item, so a reused instance keeps its
    /// earlier items, while a repeated scalar tag keeps the last value. Unknown tags are skipped
    /// and not kept.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            awardItems_.AddEntriesFrom(input, _repeated_awardItems_codec);
            break;
          }
          case 16: {
            ErrorCode = input.ReadInt32();
            break;
          }
          case 24: {
            StagePhaseId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
