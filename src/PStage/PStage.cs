/*
 * Defines several small protobuf messages about stage stars and stage phase awards, each with the
 * same three wire routines. WriteTo writes every field that is not at its default in field-number
 * order. CalculateSize reports the same byte count. MergeFrom rebuilds the message by dispatching
 * on the wire tag and skipping unknown ones. StarInfo is carried as a nested element of
 * STC_StageStarAwardOpen_MSG, and DItem from PDef is carried the same way in
 * STC_StageStarAwardGet_MSG, so their bytes sit inside length-prefixed entries of the outer
 * message.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using PDef;
using pb = global::Google.Protobuf;

namespace PStage
{
    public sealed class CTS_StageStarAwardGet_MSG : IMessage
    {
        public CTS_StageStarAwardGet_MSG() { }

        /// <summary>
        /// The shared static parser creates a new instance for each parse, so parsed messages start
        /// from default values.
        /// </summary>
        private static readonly MessageParser<CTS_StageStarAwardGet_MSG> _parser = new MessageParser<CTS_StageStarAwardGet_MSG>(() => new CTS_StageStarAwardGet_MSG());

        public static MessageParser<CTS_StageStarAwardGet_MSG> Parser
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _parser; }
        }

        /// <summary>
        /// Field 1 as a varint gives wire tag 1 &lt;&lt; 3 | 0 = 8.
        /// </summary>
        public const int StarTypeFieldNumber = 1;

        private int starType_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int StarType
        {
            get { return starType_; }
            set { starType_ = value; }
        }

        public const int AdFieldNumber = 2;

        /// <summary>
        /// A false Ad is never written, so a receiver cannot tell false apart from absent.
        /// </summary>
        private bool ad_;

        [System.Diagnostics.DebuggerNonUserCode]
        public bool Ad
        {
            get { return ad_; }
            set { ad_ = value; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {

            if (StarType != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(StarType);
            }
            // Tag 16 is field 2 with the varint wire type. WriteBool emits one byte, 1 for true.
            if (Ad != false)
            {
                output.WriteRawTag(16);
                output.WriteBool(Ad);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (StarType != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(StarType);
            }
            if (Ad != false)
            {
                // One tag byte plus one value byte, since a bool always encodes as a single-byte
                // varint.
                size += 1 + 1;
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            // The loop ends when ReadTag returns 0 at the end of input. A field that appears twice
            // in the input overwrites the earlier value.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Unknown tags are skipped and their data discarded.
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            StarType = input.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            Ad = input.ReadBool();
                        }
                        break;
                }
            }
        }

    }

    public sealed class STC_StageStarAwardGet_MSG : IMessage
    {
        public STC_StageStarAwardGet_MSG() { }

        private static readonly MessageParser<STC_StageStarAwardGet_MSG> _parser = new MessageParser<STC_StageStarAwardGet_MSG>(() => new STC_StageStarAwardGet_MSG());

        public static MessageParser<STC_StageStarAwardGet_MSG> Parser
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _parser; }
        }

        public const int ErrorCodeFieldNumber = 1;

        private int errorCode_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int ErrorCode
        {
            get { return errorCode_; }
            set { errorCode_ = value; }
        }

        public const int StarTypeFieldNumber = 2;

        private int starType_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int StarType
        {
            get { return starType_; }
            set { starType_ = value; }
        }

        public const int AwardIdFieldNumber = 3;

        private int awardId_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int AwardId
        {
            get { return awardId_; }
            set { awardId_ = value; }
        }

        public const int AwardItemsFieldNumber = 4;
        /// <summary>
        /// Tag 34 is field 4 with wire type 2. Messages cannot be packed, so each DItem is written
        /// as its own tag, a varint length and then its bytes.
        /// </summary>
        private static readonly FieldCodec<DItem> _repeated_awardItems_codec
            = FieldCodec.ForMessage(34, DItem.Parser);

        /// <summary>
        /// The list is readonly with no setter. MergeFrom appends, so parsing into an instance that
        /// already has awards adds to them rather than replacing them.
        /// </summary>
        private readonly RepeatedField<DItem> awardItems_ = new RepeatedField<DItem>();

        [System.Diagnostics.DebuggerNonUserCode]
        public RepeatedField<DItem> AwardItems
        {
            get { return awardItems_; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // ErrorCode, StarType and AwardId are plain varints under tags 8, 16 and 24. Each is
            // left out when it is 0, so a response with an ErrorCode of 0 carries no error field
            // at all.
            if (ErrorCode != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(ErrorCode);
            }
            if (StarType != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(StarType);
            }
            if (AwardId != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(AwardId);
            }
            // Award items are written after the scalars, and an empty list adds no bytes.
            awardItems_.WriteTo(output, _repeated_awardItems_codec);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (ErrorCode != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
            }
            if (StarType != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(StarType);
            }
            if (AwardId != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwardId);
            }
            // Covers each element's tag, its length prefix and the element's own CalculateSize.
            size += awardItems_.CalculateSize(_repeated_awardItems_codec);
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            ErrorCode = input.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            StarType = input.ReadInt32();
                        }
                        break;
                    case 24:
                        {
                            AwardId = input.ReadInt32();
                        }
                        break;
                    case 34:
                        {
                            // Each tag-34 entry is parsed as one DItem through DItem.Parser and
                            // appended.
                            awardItems_.AddEntriesFrom(input, _repeated_awardItems_codec);
                        }
                        break;
                }
            }
        }

    }

    public sealed class CTS_StageStarAwardOpen_MSG : IMessage
    {
        public CTS_StageStarAwardOpen_MSG() { }

        private static readonly MessageParser<CTS_StageStarAwardOpen_MSG> _parser = new MessageParser<CTS_StageStarAwardOpen_MSG>(() => new CTS_StageStarAwardOpen_MSG());

        public static MessageParser<CTS_StageStarAwardOpen_MSG> Parser
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _parser; }
        }

        /// <summary>
        /// This is the message's only field. When it is 0, WriteTo writes nothing and the
        /// serialized message is empty, which still parses back to an instance with NotUse = 0.
        /// </summary>
        public const int NotUseFieldNumber = 1;

        private int notUse_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int NotUse
        {
            get { return notUse_; }
            set { notUse_ = value; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            if (NotUse != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(NotUse);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (NotUse != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotUse);
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {

                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            NotUse = input.ReadInt32();
                        }
                        break;
                }
            }
        }
    }


    //成就里需要打开关卡星级成级信息对象
    public sealed class StarInfo : IMessage
    {
        public StarInfo() { }

        private static readonly MessageParser<StarInfo> _parser = new MessageParser<StarInfo>(() => new StarInfo());

        public static MessageParser<StarInfo> Parser
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _parser; }
        }

        public const int StarTypeFieldNumber = 1;

        private int starType_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int StarType
        {
            get { return starType_; }
            set { starType_ = value; }
        }

        public const int ValueFieldNumber = 2;

        private int value_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int Value
        {
            get { return value_; }
            set { value_ = value; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // A StarInfo with both fields 0 writes zero bytes, yet it still appears in the outer
            // list as an entry of length 0.
            if (StarType != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(StarType);
            }
            if (Value != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Value);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (StarType != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(StarType);
            }
            if (Value != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Value);
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            StarType = input.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            Value = input.ReadInt32();
                        }
                        break;
                }
            }
        }
    }

    public sealed class STC_StageStarAwardOpen_MSG : IMessage
    {
        public STC_StageStarAwardOpen_MSG() { }

        private static readonly MessageParser<STC_StageStarAwardOpen_MSG> _parser = new MessageParser<STC_StageStarAwardOpen_MSG>(() => new STC_StageStarAwardOpen_MSG());

        public static MessageParser<STC_StageStarAwardOpen_MSG> Parser
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _parser; }
        }

        public const int CurrentStarAwardFieldNumber = 1;
        /// <summary>
        /// Tag 10 is field 1 with wire type 2, so each StarInfo is written as a separate
        /// length-prefixed entry. A StarInfo with StarType 2 and Value 0 encodes as 8, 2, so its
        /// entry is 10, 2, 8, 2: four bytes.
        /// </summary>
        private static readonly FieldCodec<StarInfo> _repeated_currentStarAward_codec
            = FieldCodec.ForMessage(10, StarInfo.Parser);

        private readonly RepeatedField<StarInfo> currentStarAward_ = new RepeatedField<StarInfo>();

        [System.Diagnostics.DebuggerNonUserCode]
        public RepeatedField<StarInfo> CurrentStarAward
        {
            get { return currentStarAward_; }
        }

        public const int FinishedStagePhaseIdFieldNumber = 2;
        /// <summary>
        /// Tag 18 is field 2 with wire type 2, so the phase ids are written packed: one tag, a byte
        /// length, then the varints.
        /// </summary>
        private static readonly FieldCodec<int> _repeated_finishedStagePhaseId_codec
            = FieldCodec.ForInt32(18);

        private readonly RepeatedField<int> finishedStagePhaseId_ = new RepeatedField<int>();

        [System.Diagnostics.DebuggerNonUserCode]
        public RepeatedField<int> FinishedStagePhaseId
        {
            get { return finishedStagePhaseId_; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Field 1 entries come first, then field 2, which keeps field-number order.
            currentStarAward_.WriteTo(output, _repeated_currentStarAward_codec);
            finishedStagePhaseId_.WriteTo(output, _repeated_finishedStagePhaseId_codec);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            size += currentStarAward_.CalculateSize(_repeated_currentStarAward_codec);
            size += finishedStagePhaseId_.CalculateSize(_repeated_finishedStagePhaseId_codec);
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 10:
                        {
                            // Each tag-10 entry is parsed as one StarInfo through StarInfo.Parser
                            // and appended to the list.
                            currentStarAward_.AddEntriesFrom(input, _repeated_currentStarAward_codec);
                        }
                        break;
                    // 16 is field 2 in the unpacked varint form and 18 is the packed form. Both
                    // append to FinishedStagePhaseId.
                    case 16:
                    case 18:
                        {
                            finishedStagePhaseId_.AddEntriesFrom(input, _repeated_finishedStagePhaseId_codec);
                        }
                        break;
                }
            }
        }

    }

    public sealed class CTS_StagePhaseAwardGet_MSG : IMessage
    {
        public CTS_StagePhaseAwardGet_MSG() { }

        private static readonly MessageParser<CTS_StagePhaseAwardGet_MSG> _parser = new MessageParser<CTS_StagePhaseAwardGet_MSG>(() => new CTS_StagePhaseAwardGet_MSG());

        public static MessageParser<CTS_StagePhaseAwardGet_MSG> Parser
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _parser; }
        }

        public const int StagePhaseIdFieldNumber = 1;

        private int stagePhaseId_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int StagePhaseId
        {
            get { return stagePhaseId_; }
            set { stagePhaseId_ = value; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {

            // A zero StagePhaseId is left out, so the message is empty on the wire and reads back
            // as 0.
            if (StagePhaseId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(StagePhaseId);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (StagePhaseId != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(StagePhaseId);
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            StagePhaseId = input.ReadInt32();
                        }
                        break;
                }
            }
        }

    }
}
