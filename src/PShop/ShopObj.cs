/*
 * Holds one shop entry as a protobuf message and converts it to and from the protobuf wire format.
 * WriteTo writes each field that is not at its default in ascending field-number order, using a
 * fixed tag for each field. CalculateSize must add up exactly the same bytes, so callers can size
 * buffers or length prefixes from it. MergeFrom reads tags back until the input ends and sends
 * each one to a property setter or a repeated list. All three methods share the same wire tags,
 * and both writing and reading of the item lists use the two static codecs, so a change to a field
 * number has to be made in all of them together.
 */
using Google.Protobuf;
using pb = global::Google.Protobuf;

namespace PShop
{
    ///<summary>首页商店,这样,就可以在商店配置显示那些礼包以及显示等级，游戏逻辑读存到内存中就可以了 </summary>
    public sealed class ShopObj : IMessage
    {
        public ShopObj() { }

        /// <summary>
        /// There is one shared parser, and its factory builds a new ShopObj for every parse, so
        /// MergeFrom always starts from the field defaults.
        /// </summary>
        private static readonly MessageParser<ShopObj> _parser = new MessageParser<ShopObj>(() => new ShopObj());

        public static MessageParser<ShopObj> Parser
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _parser; }
        }

        /// <summary>
        /// Field numbers are the protobuf identities of the fields. Each wire tag used below is the
        /// field number shifted left by three plus the wire type: Id is field 1 with varint type 0,
        /// so its tag is 8.
        /// </summary>
        public const int IdFieldNumber = 1;

        private int id_ = 0;

        [System.Diagnostics.DebuggerNonUserCode]
        public int Id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public const int ProductIdFieldNumber = 2;

        /// <summary>
        /// Strings start as empty rather than null because WriteTo and CalculateSize read Length
        /// directly. The setter keeps that invariant: CheckNotNull throws on null instead of
        /// storing it.
        /// </summary>
        private string productId_ = "";

        [System.Diagnostics.DebuggerNonUserCode]
        public string ProductId
        {
            get { return productId_; }
            set { productId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        /// <summary>
        /// No field 3 exists here, so a tag 24 (field 3, varint) arriving in MergeFrom falls to the
        /// default branch and is skipped.
        /// </summary>
        public const int PriceFieldNumber = 4;

        private int price_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int Price
        {
            get { return price_; }
            set { price_ = value; }
        }

        public const int OriginallPriceFieldNumber = 5;

        private int originallPrice_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int OriginallPrice
        {
            get { return originallPrice_; }
            set { originallPrice_ = value; }
        }

        public const int TypeFieldNumber = 6;

        private int type_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int Type
        {
            get { return type_; }
            set { type_ = value; }
        }

        public const int ShowOrderFieldNumber = 7;

        private int showOrder_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int ShowOrder
        {
            get { return showOrder_; }
            set { showOrder_ = value; }
        }

        public const int ShowTypeFieldNumber = 8;

        private int showType_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int ShowType
        {
            get { return showType_; }
            set { showType_ = value; }
        }

        public const int OnSellFieldNumber = 9;

        private int onSell_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int OnSell
        {
            get { return onSell_; }
            set { onSell_ = value; }
        }

        public const int StarsFieldNumber = 10;

        /// <summary>
        /// The explicit zero is the same default every other int field has, and zero is also the
        /// value WriteTo leaves out.
        /// </summary>
        private int stars_ = 0;

        [System.Diagnostics.DebuggerNonUserCode]
        public int Stars
        {
            get { return stars_; }
            set { stars_ = value; }
        }

        public const int TitleFieldNumber = 11;

        private string title_ = "";

        [System.Diagnostics.DebuggerNonUserCode]
        public string Title
        {
            get { return title_; }
            set { title_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int NameFieldNumber = 12;

        private string name_ = "";

        [System.Diagnostics.DebuggerNonUserCode]
        public string Name
        {
            get { return name_; }
            set { name_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int IconFieldNumber = 13;

        private string icon_ = "";

        [System.Diagnostics.DebuggerNonUserCode]
        public string Icon
        {
            get { return icon_; }
            set { icon_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int TagFieldNumber = 14;

        private string tag_ = "";

        [System.Diagnostics.DebuggerNonUserCode]
        public string Tag
        {
            get { return tag_; }
            set { tag_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int DiscountFieldNumber = 15;

        private int discount_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int Discount
        {
            get { return discount_; }
            set { discount_ = value; }
        }

        /// <summary>
        /// From field 16 on, the tag no longer fits in one varint byte: 16 &lt;&lt; 3 = 128 needs
        /// the two bytes 128, 1. So WriteTo and CalculateSize count a two-byte tag for this field
        /// and every later one.
        /// </summary>
        public const int FirstPayFieldNumber = 16;

        private int firstPay_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int FirstPay
        {
            get { return firstPay_; }
            set { firstPay_ = value; }
        }

        public const int LimitTimesFieldNumber = 17;

        private int limitTimes_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int LimitTimes
        {
            get { return limitTimes_; }
            set { limitTimes_ = value; }
        }

        public const int DiamondFieldNumber = 18;

        private int diamond_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int Diamond
        {
            get { return diamond_; }
            set { diamond_ = value; }
        }

        public const int DescFieldNumber = 19;

        private string desc_ = "";

        [System.Diagnostics.DebuggerNonUserCode]
        public string Desc
        {
            get { return desc_; }
            set { desc_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int FirstPresentFieldNumber = 20;

        private int firstPresent_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int FirstPresent
        {
            get { return firstPresent_; }
            set { firstPresent_ = value; }
        }

        public const int Desc2FieldNumber = 21;

        private string desc2_ = "";

        [System.Diagnostics.DebuggerNonUserCode]
        public string Desc2
        {
            get { return desc2_; }
            set { desc2_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }


        public const int PayPresentFieldNumber = 22;

        private int payPresent_;

        [System.Diagnostics.DebuggerNonUserCode]
        public int PayPresent
        {
            get { return payPresent_; }
            set { payPresent_ = value; }
        }

        public const int ItemIdsFieldNumber = 23;

        /// <summary>
        /// Codec tag 186 is field 23 with wire type 2, so the list is written packed: one tag, a
        /// length, then the values back to back. For ItemIds [1, 2, 3] that is two tag bytes (186
        /// needs two varint bytes), one length byte and three value bytes, 6 bytes in all. An empty
        /// list writes nothing.
        /// </summary>
        private static readonly FieldCodec<int> _repeated_itemIds_codec
         = FieldCodec.ForInt32(186);


        /// <summary>
        /// The list is readonly and has no setter, so callers change its contents with Add or
        /// Clear. MergeFrom appends to it, which means merging twice into the same object
        /// accumulates entries.
        /// </summary>
        private readonly Google.Protobuf.Collections.RepeatedField<int> itemIds_ = new Google.Protobuf.Collections.RepeatedField<int>();

        [System.Diagnostics.DebuggerNonUserCode]
        public Google.Protobuf.Collections.RepeatedField<int> ItemIds
        {
            get { return itemIds_; }
        }

        public const int ItemCountsFieldNumber = 24;
        /// <summary>
        /// Same packed layout as ItemIds, under tag 194 (field 24, wire type 2). The two lists are
        /// encoded independently, and nothing in this class keeps their lengths equal.
        /// </summary>
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_itemCounts_codec
            = Google.Protobuf.FieldCodec.ForInt32(194);

        private readonly Google.Protobuf.Collections.RepeatedField<int> itemCounts_ = new Google.Protobuf.Collections.RepeatedField<int>();
        [System.Diagnostics.DebuggerNonUserCode]
        public Google.Protobuf.Collections.RepeatedField<int> ItemCounts
        {
          get { return itemCounts_; }
        }


        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Any int equal to 0 and any empty string is skipped. A value explicitly set to 0
            // therefore reads back the same as one never set.
            if (Id != 0)
            {
                output.WriteRawTag(8);
                // An int32 varint sign-extends negative values to 64 bits, so they take 10 bytes,
                // while a small positive such as 5 takes one.
                output.WriteInt32(Id);
            }
            // Tag 18 is field 2 with wire type 2. WriteString writes the UTF-8 byte length as a
            // varint, followed by the bytes.
            if (ProductId.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(ProductId);
            }
            if (Price != 0)
            {
                output.WriteRawTag(32);
                output.WriteInt32(Price);
            }
            if (OriginallPrice != 0)
            {
                output.WriteRawTag(40);
                output.WriteInt32(OriginallPrice);
            }
            if (Type != 0)
            {
                output.WriteRawTag(48);
                output.WriteInt32(Type);
            }
            if (ShowOrder != 0)
            {
                output.WriteRawTag(56);
                output.WriteInt32(ShowOrder);
            }
            if (ShowType != 0)
            {
                output.WriteRawTag(64);
                output.WriteInt32(ShowType);
            }
            if (OnSell != 0)
            {
                output.WriteRawTag(72);
                output.WriteInt32(OnSell);
            }
            if (Stars != 0)
            {
                output.WriteRawTag(80);
                output.WriteInt32(Stars);
            }
            if (Title.Length != 0)
            {
                output.WriteRawTag(90);
                output.WriteString(Title);
            }
            if (Name.Length != 0)
            {
                output.WriteRawTag(98);
                output.WriteString(Name);
            }
            if (Icon.Length != 0)
            {
                output.WriteRawTag(106);
                output.WriteString(Icon);
            }
            if (Tag.Length != 0)
            {
                output.WriteRawTag(114);
                output.WriteString(Tag);
            }
            if (Discount != 0)
            {
                output.WriteRawTag(120);
                output.WriteInt32(Discount);
            }
            if (FirstPay != 0)
            {
                // The bytes 128, 1 are the varint form of tag 128 (field 16, wire type 0).
                // MergeFrom sees the decoded value 128.
                output.WriteRawTag(128, 1);
                output.WriteInt32(FirstPay);
            }
            if (LimitTimes != 0)
            {
                output.WriteRawTag(136, 1);
                output.WriteInt32(LimitTimes);
            }
            if (Diamond != 0)
            {
                output.WriteRawTag(144, 1);
                output.WriteInt32(Diamond);
            }
            if (Desc.Length != 0)
            {
                output.WriteRawTag(154, 1);
                output.WriteString(Desc);
            }
            if (FirstPresent != 0)
            {
                output.WriteRawTag(160, 1);
                output.WriteInt32(FirstPresent);
            }
            if (Desc2.Length != 0)
            {
                output.WriteRawTag(170, 1);
                output.WriteString(Desc2);
            }
            if (PayPresent != 0) {
                output.WriteRawTag(176, 1);
                output.WriteInt32(PayPresent);
            }
            // Repeated fields are written last, after every scalar. The codec makes the output
            // packed and writes nothing for an empty list.
            itemIds_.WriteTo(output, _repeated_itemIds_codec);
            itemCounts_.WriteTo(output, _repeated_itemCounts_codec);     
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Each branch mirrors a WriteTo branch. The constant is the tag length (1 byte below
            // field 16) and the Compute call gives the value length. For Id = 5 that is 1 + 1 = 2;
            // for a Title of "ab" it is 1 + (1 length byte + 2 data bytes) = 4.
            int size = 0;
            if (Id != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
            }
            if (ProductId.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ProductId);
            }
            if (Price != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Price);
            }
            if (OriginallPrice != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(OriginallPrice);
            }
            if (Type != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
            }
            if (ShowOrder != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShowOrder);
            }
            if (ShowType != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShowType);
            }
            if (OnSell != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(OnSell);
            }
            if (Stars != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Stars);
            }
            if (Title.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
            }
            if (Name.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
            }
            if (Icon.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon);
            }
            if (Tag.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Tag);
            }
            if (Discount != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Discount);
            }
            if (FirstPay != 0)
            {
                // Two tag bytes from here on. For FirstPay = 300 the value varint is two bytes, so
                // this field adds 4.
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(FirstPay);
            }
            if (LimitTimes != 0)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(LimitTimes);
            }
            if (Diamond != 0)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(Diamond);
            }
            if (Desc.Length != 0)
            {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(Desc);
            }
            if (FirstPresent != 0)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(FirstPresent);
            }
            if (Desc2.Length != 0)
            {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(Desc2);
            }
            if (PayPresent != 0)
            {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(PayPresent);
            }
            // The repeated sizes include their own tags and packed length prefixes, matching what
            // RepeatedField.WriteTo emits with the same codecs.
            size += itemIds_.CalculateSize(_repeated_itemIds_codec);
            size += itemCounts_.CalculateSize(_repeated_itemCounts_codec);
            // Must equal the byte count WriteTo produces for the same state. Nothing is cached, so
            // the size is recomputed on every call.
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop. Values are applied
            // in the order they appear, so a scalar seen twice keeps its last value.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Unknown tags, including field 3 and any field above 24, are skipped
                        // together with their payload and not kept. Writing a parsed object out
                        // again drops them.
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            Id = input.ReadInt32();
                        }
                        break;
                    case 18:
                        {
                            // Strings go through the property setter, so the null check applies. A
                            // zero-length field reads as an empty string.
                            ProductId = input.ReadString();
                        }
                        break;
                    case 32:
                        {
                            Price = input.ReadInt32();
                        }
                        break;
                    case 40:
                        {
                            OriginallPrice = input.ReadInt32();
                        }
                        break;
                    case 48:
                        {
                            Type = input.ReadInt32();
                        }
                        break;
                    case 56:
                        {
                            ShowOrder = input.ReadInt32();
                        }
                        break;
                    case 64:
                        {
                            ShowType = input.ReadInt32();
                        }
                        break;
                    case 72:
                        {
                            OnSell = input.ReadInt32();
                        }
                        break;
                    case 80:
                        {
                            Stars = input.ReadInt32();
                        }
                        break;
                    case 90:
                        {
                            Title = input.ReadString();
                        }
                        break;
                    case 98:
                        {
                            Name = input.ReadString();
                        }
                        break;
                    case 106:
                        {
                            Icon = input.ReadString();
                        }
                        break;
                    case 114:
                        {
                            Tag = input.ReadString();
                        }
                        break;
                    case 120:
                        {
                            Discount = input.ReadInt32();
                        }
                        break;
                    // 128 is the decoded value of the two-byte tag written as 128, 1.
                    case 128:
                        {
                            FirstPay = input.ReadInt32();
                        }
                        break;
                    case 136:
                        {
                            LimitTimes = input.ReadInt32();
                        }
                        break;
                    case 144:
                        {
                            Diamond = input.ReadInt32();
                        }
                        break;
                    case 154:
                        {
                            Desc = input.ReadString();
                        }
                        break;
                    case 160:
                        {
                            FirstPresent = input.ReadInt32();
                        }
                        break;
                    case 170:
                        {
                            Desc2 = input.ReadString();
                        }
                        break;
                    case 176:
                        {
                            PayPresent = input.ReadInt32();
                        }
                        break;
                    // Both forms of field 23 are accepted: 184 is the unpacked varint form with
                    // one tag per value, and 186 is the packed form. AddEntriesFrom handles either
                    // one and appends to ItemIds.
                    case 184:
                    case 186:
                        {
                            itemIds_.AddEntriesFrom(input, _repeated_itemIds_codec);
                        }
                        break;
                    // The same holds for field 24: 192 is unpacked and 194 is packed, and both
                    // append to ItemCounts.
                    case 192:
                    case 194:
                        {
                            itemCounts_.AddEntriesFrom(input, _repeated_itemCounts_codec);
                        }
                        break;
                }
            }
        }
    }
}
