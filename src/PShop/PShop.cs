/*
 * Defines the wire messages of a shop feature: classes named CTS_ and STC_, plus the nested
 * OrderDetail and ShopLimit records, some of which also carry ShopObj or PDef.DItem values. Each
 * class keeps its values in private backing fields behind properties, and its three methods work
 * together. WriteTo emits each field that is not at its default as a tag followed by the value, in
 * field-number order. CalculateSize must predict exactly that byte count. MergeFrom loops over
 * incoming tags and routes each one to a property setter or to a repeated-field append. The static
 * Parser creates a fresh instance and fills it through MergeFrom, and no mutable state is shared
 * between instances.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PShop {

  #region Messages
  /// <summary>
  /// Carries a single int32 at field 1. With its default of 0, WriteTo emits nothing and the
  /// encoded message is zero bytes long.
  /// </summary>
  public sealed class CTS_OpenShopPanel_MSG : pb::IMessage {
    /// <summary>
    /// One parser is shared by all callers, but the factory lambda gives every parse its own new
    /// instance, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<CTS_OpenShopPanel_MSG> _parser = new pb::MessageParser<CTS_OpenShopPanel_MSG>(() => new CTS_OpenShopPanel_MSG());

    public static pb::MessageParser<CTS_OpenShopPanel_MSG> Parser { get { return _parser; } }

    /// <summary>
    /// Field 1 with varint wire type 0 gives the tag (1 &lt;&lt; 3) | 0 = 8 used in WriteTo and
    /// MergeFrom. Changing the number in one place without the other would stop round trips from
    /// working.
    /// </summary>
    public const int NotNullFieldNumber = 1;
    private int notNull_;
    public int NotNull {
      get { return notNull_; }
      set {
        notNull_ = value;
      }
    }

    /// <summary>
    /// Scalars at their default are omitted, so a reader cannot tell an explicit 0 from a missing
    /// field.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (NotNull != 0) {
        // The tag fits in one byte because every field number here is below 16, which is why
        // CalculateSize adds exactly 1 for it.
        output.WriteRawTag(8);
        output.WriteInt32(NotNull);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (NotNull != 0) {
        // Example: NotNull = 300 is a two-byte varint, giving 1 + 2 = 3. A negative int32 always
        // takes ten varint bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NotNull);
      }
      return size;
    }

    /// <summary>
    /// Reads until ReadTag returns 0, which happens at the end of the input or at the end of the
    /// current length limit when this message is nested. A repeated tag 8 overwrites the earlier
    /// value, so the last one wins.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and discarded, including field 1 arriving with another wire
            // type, so they are lost if the message is written again.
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
  /// Pairs an int32 ShopId (tag 8, field 1 varint) with a string Url (tag 18, field 2
  /// length-delimited).
  /// </summary>
  public sealed class CTS_ShopBuy_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_ShopBuy_MSG> _parser = new pb::MessageParser<CTS_ShopBuy_MSG>(() => new CTS_ShopBuy_MSG());

    public static pb::MessageParser<CTS_ShopBuy_MSG> Parser { get { return _parser; } }

    public const int ShopIdFieldNumber = 1;
    private int shopId_;
    public int ShopId {
      get { return shopId_; }
      set {
        shopId_ = value;
      }
    }

    public const int UrlFieldNumber = 2;
    private string url_ = "";
    public string Url {
      get { return url_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. This keeps url_ non-null, which
        // WriteTo and CalculateSize rely on when they read Url.Length.
        url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ShopId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ShopId);
      }
      // The empty string is the default and is omitted, just as 0 is for ShopId.
      if (Url.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Url);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ShopId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopId);
      }
      if (Url.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix. A
        // 5-character ASCII Url gives 1 + 5 = 6, and the tag byte makes 7.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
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
            ShopId = input.ReadInt32();
            break;
          }
          case 18: {
            // ReadString decodes UTF-8 and goes through the setter, so the non-null rule still
            // holds after parsing.
            Url = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same shape as CTS_OpenShopPanel_MSG: one int32 at field 1, tag 8, omitted when it is 0.
  /// </summary>
  public sealed class CTS_YUEKA_GET_INFO_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_YUEKA_GET_INFO_MSG> _parser = new pb::MessageParser<CTS_YUEKA_GET_INFO_MSG>(() => new CTS_YUEKA_GET_INFO_MSG());

    public static pb::MessageParser<CTS_YUEKA_GET_INFO_MSG> Parser { get { return _parser; } }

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
  /// Its layout matches CTS_YUEKA_GET_INFO_MSG exactly, so the bytes of one parse as the other.
  /// Only the type the receiver chooses tells them apart.
  /// </summary>
  public sealed class CTS_YUEKA_GET_MSG : pb::IMessage {
    private static readonly pb::MessageParser<CTS_YUEKA_GET_MSG> _parser = new pb::MessageParser<CTS_YUEKA_GET_MSG>(() => new CTS_YUEKA_GET_MSG());

    public static pb::MessageParser<CTS_YUEKA_GET_MSG> Parser { get { return _parser; } }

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
  /// Groups five fields: a repeated PDef.DItem list, an OrderId string, an int32 ShopId, a nested
  /// ShopObj and an int64 Time, numbered 1 to 5.
  /// </summary>
  public sealed class OrderDetail : pb::IMessage {
    private static readonly pb::MessageParser<OrderDetail> _parser = new pb::MessageParser<OrderDetail>(() => new OrderDetail());

    public static pb::MessageParser<OrderDetail> Parser { get { return _parser; } }

    public const int AwardItemFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2. Each DItem is written as its own length-delimited
    /// record, with one tag per element.
    /// </summary>
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_awardItem_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
    /// <summary>
    /// The field is readonly with no setter, so callers change the contents through the collection.
    /// It is never null, and an empty list simply writes nothing.
    /// </summary>
    private readonly pbc::RepeatedField<global::PDef.DItem> awardItem_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> AwardItem {
      get { return awardItem_; }
    }

    public const int OrderIdFieldNumber = 2;
    private string orderId_ = "";
    public string OrderId {
      get { return orderId_; }
      set {
        orderId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ShopIdFieldNumber = 3;
    private int shopId_;
    public int ShopId {
      get { return shopId_; }
      set {
        shopId_ = value;
      }
    }

    public const int ShopObjFieldNumber = 4;
    /// <summary>
    /// Null means the field is absent. Unlike the string setters, this setter accepts null.
    /// </summary>
    private global::PShop.ShopObj shopObj_;
    public global::PShop.ShopObj ShopObj {
      get { return shopObj_; }
      set {
        shopObj_ = value;
      }
    }

    public const int TimeFieldNumber = 5;
    private long time_;
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Repeated elements come first to keep field-number order. For each item the codec writes
      // tag 10, the element length and the element bytes.
      awardItem_.WriteTo(output, _repeated_awardItem_codec);
      if (OrderId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(OrderId);
      }
      if (ShopId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ShopId);
      }
      // Checks the backing field for null. A non-null but empty ShopObj is still written as tag 34
      // plus a zero length, two bytes in all, so it survives a round trip as present.
      if (shopObj_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(ShopObj);
      }
      // Time is written as a plain varint, so 0L is omitted and a negative value costs ten bytes.
      if (Time != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(Time);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Sums the tag, length prefix and body of every element. For two items of 3 body bytes each
      // this is 2 × (1 + 1 + 3) = 10.
      size += awardItem_.CalculateSize(_repeated_awardItem_codec);
      if (OrderId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OrderId);
      }
      if (ShopId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopId);
      }
      if (shopObj_ != null) {
        // ComputeMessageSize asks the nested message for its CalculateSize and adds the length
        // prefix. This is why each class's CalculateSize must agree byte for byte with its
        // WriteTo.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ShopObj);
      }
      if (Time != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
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
            // AddEntriesFrom appends, so parsing into an instance that already holds items adds to
            // them instead of replacing them.
            awardItem_.AddEntriesFrom(input, _repeated_awardItem_codec);
            break;
          }
          case 18: {
            OrderId = input.ReadString();
            break;
          }
          case 24: {
            ShopId = input.ReadInt32();
            break;
          }
          case 34: {
            // Creates the sub-message only the first time tag 34 appears. If the tag occurs again,
            // ReadMessage merges into the same instance, so later scalar values overwrite and
            // later lists append.
            if (shopObj_ == null) {
              shopObj_ = new global::PShop.ShopObj();
            }
            input.ReadMessage(shopObj_);
            break;
          }
          case 40: {
            Time = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds only a repeated OrderDetail list at field 1. An empty list encodes as zero bytes.
  /// </summary>
  public sealed class STC_ChargeOrder_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ChargeOrder_MSG> _parser = new pb::MessageParser<STC_ChargeOrder_MSG>(() => new STC_ChargeOrder_MSG());

    public static pb::MessageParser<STC_ChargeOrder_MSG> Parser { get { return _parser; } }

    public const int OrderDetailFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PShop.OrderDetail> _repeated_orderDetail_codec
        = pb::FieldCodec.ForMessage(10, global::PShop.OrderDetail.Parser);
    private readonly pbc::RepeatedField<global::PShop.OrderDetail> orderDetail_ = new pbc::RepeatedField<global::PShop.OrderDetail>();
    public pbc::RepeatedField<global::PShop.OrderDetail> OrderDetail {
      get { return orderDetail_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Each OrderDetail is nested behind a length prefix that comes from that detail's own
      // CalculateSize.
      orderDetail_.WriteTo(output, _repeated_orderDetail_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += orderDetail_.CalculateSize(_repeated_orderDetail_codec);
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
            // Several tag-10 records may appear, even interleaved with unknown fields. Each is
            // appended in the order read.
            orderDetail_.AddEntriesFrom(input, _repeated_orderDetail_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Mixes scalar fields with three repeated fields: a packed int32 FirstPayIds list, ShopLimit
  /// records and ShopObj records.
  /// </summary>
  public sealed class STC_OpenShopPanel_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_OpenShopPanel_MSG> _parser = new pb::MessageParser<STC_OpenShopPanel_MSG>(() => new STC_OpenShopPanel_MSG());

    public static pb::MessageParser<STC_OpenShopPanel_MSG> Parser { get { return _parser; } }

    public const int ChuXuGuanIndexFieldNumber = 1;
    private int chuXuGuanIndex_;
    public int ChuXuGuanIndex {
      get { return chuXuGuanIndex_; }
      set {
        chuXuGuanIndex_ = value;
      }
    }

    public const int FirstPayIdsFieldNumber = 2;
    /// <summary>
    /// ForInt32 with tag 18 (field 2, wire type 2) writes the list packed: one tag, one total
    /// length, then the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_firstPayIds_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> firstPayIds_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> FirstPayIds {
      get { return firstPayIds_; }
    }

    public const int LimitFieldNumber = 3;
    private static readonly pb::FieldCodec<global::PShop.ShopLimit> _repeated_limit_codec
        = pb::FieldCodec.ForMessage(26, global::PShop.ShopLimit.Parser);
    /// <summary>
    /// Each ShopLimit is an embedded message under tag 26 (field 3, wire type 2).
    /// </summary>
    private readonly pbc::RepeatedField<global::PShop.ShopLimit> limit_ = new pbc::RepeatedField<global::PShop.ShopLimit>();
    public pbc::RepeatedField<global::PShop.ShopLimit> Limit {
      get { return limit_; }
    }

    public const int ResultFieldNumber = 4;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public const int ShopObjFieldNumber = 5;
    private static readonly pb::FieldCodec<global::PShop.ShopObj> _repeated_shopObj_codec
        = pb::FieldCodec.ForMessage(42, global::PShop.ShopObj.Parser);
    private readonly pbc::RepeatedField<global::PShop.ShopObj> shopObj_ = new pbc::RepeatedField<global::PShop.ShopObj>();
    public pbc::RepeatedField<global::PShop.ShopObj> ShopObj {
      get { return shopObj_; }
    }

    public const int StarFieldNumber = 6;
    private int star_;
    public int Star {
      get { return star_; }
      set {
        star_ = value;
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

    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in number order: scalars are checked for zero, and the repeated fields
      // are slotted in at their field numbers.
      if (ChuXuGuanIndex != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ChuXuGuanIndex);
      }
      // For FirstPayIds [1, 200] the packed record is tag 18, length 3, then 1 (one byte) and 200
      // (two bytes), 5 bytes in all. An empty list writes nothing.
      firstPayIds_.WriteTo(output, _repeated_firstPayIds_codec);
      limit_.WriteTo(output, _repeated_limit_codec);
      if (Result != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Result);
      }
      // Tag 42 is (5 << 3) | 2. Every ShopObj element, even an empty one, costs at least two
      // bytes.
      shopObj_.WriteTo(output, _repeated_shopObj_codec);
      if (Star != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Star);
      }
      if (Timestamp != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(Timestamp);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ChuXuGuanIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ChuXuGuanIndex);
      }
      // Matches the packed form that WriteTo emits, including the tag and the length prefix, which
      // is left out entirely when the list is empty.
      size += firstPayIds_.CalculateSize(_repeated_firstPayIds_codec);
      size += limit_.CalculateSize(_repeated_limit_codec);
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
      }
      size += shopObj_.CalculateSize(_repeated_shopObj_codec);
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (Timestamp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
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
            ChuXuGuanIndex = input.ReadInt32();
            break;
          }
          // Tag 18 reads a packed block and tag 16 (field 2, varint) reads a single unpacked
          // value. Accepting both lets this class read senders that use either encoding, and
          // AddEntriesFrom appends in both cases.
          case 18:
          case 16: {
            firstPayIds_.AddEntriesFrom(input, _repeated_firstPayIds_codec);
            break;
          }
          case 26: {
            // ShopLimit elements accumulate across repeated tag-26 records rather than replacing
            // one another.
            limit_.AddEntriesFrom(input, _repeated_limit_codec);
            break;
          }
          case 32: {
            Result = input.ReadInt32();
            break;
          }
          case 42: {
            shopObj_.AddEntriesFrom(input, _repeated_shopObj_codec);
            break;
          }
          case 48: {
            Star = input.ReadInt32();
            break;
          }
          case 56: {
            Timestamp = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Eleven fields: eight strings, two int32s (Level and Result) and one nested ShopObj, numbered 1
  /// to 11.
  /// </summary>
  public sealed class STC_ShopBuy_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_ShopBuy_MSG> _parser = new pb::MessageParser<STC_ShopBuy_MSG>(() => new STC_ShopBuy_MSG());

    public static pb::MessageParser<STC_ShopBuy_MSG> Parser { get { return _parser; } }

    public const int AddressFieldNumber = 1;
    private string address_ = "";
    public string Address {
      get { return address_; }
      set {
        // Every string setter in this class rejects null, so clearing a field means assigning "",
        // which WriteTo then omits.
        address_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int CurrencyTypeFieldNumber = 2;
    private string currencyType_ = "";
    public string CurrencyType {
      get { return currencyType_; }
      set {
        currencyType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ExtensionFieldNumber = 3;
    private string extension_ = "";
    public string Extension {
      get { return extension_; }
      set {
        extension_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IpFieldNumber = 4;
    private string ip_ = "";
    public string Ip {
      get { return ip_; }
      set {
        ip_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LevelFieldNumber = 5;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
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

    public const int ResultFieldNumber = 7;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public const int ServerIdFieldNumber = 8;
    private string serverId_ = "";
    public string ServerId {
      get { return serverId_; }
      set {
        serverId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ServerNameFieldNumber = 9;
    private string serverName_ = "";
    public string ServerName {
      get { return serverName_; }
      set {
        serverName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ShopObjFieldNumber = 10;
    private global::PShop.ShopObj shopObj_;
    public global::PShop.ShopObj ShopObj {
      get { return shopObj_; }
      set {
        // Accepts null, which marks the sub-message as absent. No null check is made here, unlike
        // the string setters.
        shopObj_ = value;
      }
    }

    public const int SignFieldNumber = 11;
    private string sign_ = "";
    public string Sign {
      get { return sign_; }
      set {
        sign_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Every tag fits in one byte because the highest field number, 11, is below 16. For example,
      // Sign's tag 90 is (11 << 3) | 2.
      if (Address.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Address);
      }
      if (CurrencyType.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(CurrencyType);
      }
      if (Extension.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Extension);
      }
      if (Ip.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Ip);
      }
      if (Level != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Level);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Name);
      }
      if (Result != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Result);
      }
      if (ServerId.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(ServerId);
      }
      if (ServerName.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(ServerName);
      }
      // Tag 82 is (10 << 3) | 2. The same null-versus-empty rule applies as for
      // OrderDetail.ShopObj: an empty non-null object is still written.
      if (shopObj_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(ShopObj);
      }
      if (Sign.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(Sign);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Address.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Address);
      }
      if (CurrencyType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CurrencyType);
      }
      if (Extension.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Extension);
      }
      if (Ip.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Ip);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
      }
      if (ServerId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ServerId);
      }
      if (ServerName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ServerName);
      }
      if (shopObj_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ShopObj);
      }
      if (Sign.Length != 0) {
        // Strings are sized by their UTF-8 bytes, not by Length. A string of three two-byte
        // characters has Length 3 but adds 1 + 1 + 6 = 8.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Sign);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped without being stored, so re-serialising a parsed message
            // drops them.
            input.SkipLastField();
            break;
          case 10: {
            Address = input.ReadString();
            break;
          }
          case 18: {
            CurrencyType = input.ReadString();
            break;
          }
          case 26: {
            Extension = input.ReadString();
            break;
          }
          case 34: {
            Ip = input.ReadString();
            break;
          }
          case 40: {
            Level = input.ReadInt32();
            break;
          }
          case 50: {
            Name = input.ReadString();
            break;
          }
          case 56: {
            Result = input.ReadInt32();
            break;
          }
          case 66: {
            ServerId = input.ReadString();
            break;
          }
          case 74: {
            ServerName = input.ReadString();
            break;
          }
          case 82: {
            // If field 10 appears more than once, later occurrences merge into the ShopObj created
            // the first time.
            if (shopObj_ == null) {
              shopObj_ = new global::PShop.ShopObj();
            }
            input.ReadMessage(shopObj_);
            break;
          }
          case 90: {
            Sign = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds two int64 values and one int32. All three are omitted when they are zero, so a message
  /// whose fields are all 0 has zero length.
  /// </summary>
  public sealed class STC_YUEKA_GET_INFO_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_YUEKA_GET_INFO_MSG> _parser = new pb::MessageParser<STC_YUEKA_GET_INFO_MSG>(() => new STC_YUEKA_GET_INFO_MSG());

    public static pb::MessageParser<STC_YUEKA_GET_INFO_MSG> Parser { get { return _parser; } }

    public const int LastGetTimeFieldNumber = 1;
    private long lastGetTime_;
    public long LastGetTime {
      get { return lastGetTime_; }
      set {
        lastGetTime_ = value;
      }
    }

    public const int ResultFieldNumber = 2;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public const int YueKaEndTimeFieldNumber = 3;
    private long yueKaEndTime_;
    public long YueKaEndTime {
      get { return yueKaEndTime_; }
      set {
        yueKaEndTime_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Int64 values are written as varints without zigzag encoding, so a negative LastGetTime
      // takes ten bytes plus the tag.
      if (LastGetTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(LastGetTime);
      }
      if (Result != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Result);
      }
      if (YueKaEndTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(YueKaEndTime);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (LastGetTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastGetTime);
      }
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
      }
      if (YueKaEndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(YueKaEndTime);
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
            LastGetTime = input.ReadInt64();
            break;
          }
          // Only tag 16 maps to Result. If field 2 arrives with another wire type, its tag differs
          // and the default branch skips it.
          case 16: {
            Result = input.ReadInt32();
            break;
          }
          case 24: {
            YueKaEndTime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A repeated DItem list at field 1, followed by LastGetTime and Result. Those two use field
  /// numbers 2 and 3 here but 1 and 2 in STC_YUEKA_GET_INFO_MSG, so the two classes are not
  /// interchangeable on the wire.
  /// </summary>
  public sealed class STC_YUEKA_GET_MSG : pb::IMessage {
    private static readonly pb::MessageParser<STC_YUEKA_GET_MSG> _parser = new pb::MessageParser<STC_YUEKA_GET_MSG>(() => new STC_YUEKA_GET_MSG());

    public static pb::MessageParser<STC_YUEKA_GET_MSG> Parser { get { return _parser; } }

    public const int AwardFieldNumber = 1;
    private static readonly pb::FieldCodec<global::PDef.DItem> _repeated_award_codec
        = pb::FieldCodec.ForMessage(10, global::PDef.DItem.Parser);
    private readonly pbc::RepeatedField<global::PDef.DItem> award_ = new pbc::RepeatedField<global::PDef.DItem>();
    public pbc::RepeatedField<global::PDef.DItem> Award {
      get { return award_; }
    }

    public const int LastGetTimeFieldNumber = 2;
    private long lastGetTime_;
    public long LastGetTime {
      get { return lastGetTime_; }
      set {
        lastGetTime_ = value;
      }
    }

    public const int ResultFieldNumber = 3;
    private int result_;
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // The Award list is written first as one tag-10 record per item, and nothing is written when
      // the list is empty.
      award_.WriteTo(output, _repeated_award_codec);
      if (LastGetTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(LastGetTime);
      }
      if (Result != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Result);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // Each DItem adds its tag byte, its length prefix and its own encoded size.
      size += award_.CalculateSize(_repeated_award_codec);
      if (LastGetTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastGetTime);
      }
      if (Result != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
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
            // Appends to award_, so merging two encoded messages into one instance joins their
            // Award lists.
            award_.AddEntriesFrom(input, _repeated_award_codec);
            break;
          }
          case 16: {
            LastGetTime = input.ReadInt64();
            break;
          }
          case 24: {
            Result = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two int32 fields: ShopId (tag 8) and Times (tag 16). It is used as the element type of
  /// STC_OpenShopPanel_MSG.Limit.
  /// </summary>
  public sealed class ShopLimit : pb::IMessage {
    private static readonly pb::MessageParser<ShopLimit> _parser = new pb::MessageParser<ShopLimit>(() => new ShopLimit());

    public static pb::MessageParser<ShopLimit> Parser { get { return _parser; } }

    public const int ShopIdFieldNumber = 1;
    private int shopId_;
    public int ShopId {
      get { return shopId_; }
      set {
        shopId_ = value;
      }
    }

    public const int TimesFieldNumber = 2;
    private int times_;
    public int Times {
      get { return times_; }
      set {
        times_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ShopId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ShopId);
      }
      if (Times != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Times);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // A ShopLimit with both fields 0 has size 0, yet as a list element it still costs two bytes
      // in the parent (tag 26 plus length 0), so it is kept rather than dropped.
      if (ShopId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopId);
      }
      if (Times != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Times);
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
            // A duplicated tag overwrites the earlier value, so the last ShopId read wins. The
            // same holds for Times under tag 16.
            ShopId = input.ReadInt32();
            break;
          }
          case 16: {
            Times = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
