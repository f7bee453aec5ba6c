/*
 * Defines the Account protobuf message, which groups an int32 ArchVersion, an int64 Seq and eight
 * strings covering versions, device, game and user identifiers. WriteTo writes each non-default
 * field in field-number order, CalculateSize sums the same fields' tag and value sizes, and
 * MergeFrom reads tags until end of input, assigning through the property setters and skipping
 * unknown tags. Every string setter rejects null, and an empty string is left out of the encoding
 * just as a zero number is.
 */
using pb = global::Google.Protobuf;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PDef {

  #region Messages
  /// <summary>
  /// Ten fields numbered 1 to 10; every field number is at most 15, so each tag fits in one byte,
  /// which the 1 + terms in CalculateSize rely on.
  /// </summary>
  public sealed class Account : pb::IMessage {
    private static readonly pb::MessageParser<Account> _parser = new pb::MessageParser<Account>(() => new Account());

    public static pb::MessageParser<Account> Parser { get { return _parser; } }

    public const int ArchVersionFieldNumber = 1;
    private int archVersion_;
    public int ArchVersion {
      get { return archVersion_; }
      set {
        archVersion_ = value;
      }
    }

    public const int ClientVersionFieldNumber = 2;
    private string clientVersion_ = "";
    public string ClientVersion {
      get { return clientVersion_; }
      set {
        // A null argument throws ArgumentNullException here, so every string field holds a
        // non-null value from construction on.
        clientVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int DeviceIdFieldNumber = 3;
    private string deviceId_ = "";
    public string DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int GameIdFieldNumber = 4;
    private string gameId_ = "";
    public string GameId {
      get { return gameId_; }
      set {
        gameId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int GameTokenFieldNumber = 5;
    private string gameToken_ = "";
    public string GameToken {
      get { return gameToken_; }
      set {
        gameToken_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ImeiFieldNumber = 6;
    private string imei_ = "";
    public string Imei {
      get { return imei_; }
      set {
        imei_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ResVersionFieldNumber = 7;
    private string resVersion_ = "";
    public string ResVersion {
      get { return resVersion_; }
      set {
        resVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int SeqFieldNumber = 8;
    private long seq_;
    public long Seq {
      get { return seq_; }
      set {
        seq_ = value;
      }
    }

    public const int TokenFieldNumber = 9;
    private string token_ = "";
    public string Token {
      get { return token_; }
      set {
        token_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UserIdFieldNumber = 10;
    private string userId_ = "";
    public string UserId {
      get { return userId_; }
      set {
        userId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Raw tags are field number * 8 + wire type: the varints ArchVersion and Seq use type 0,
    /// giving 8 and 64, and the strings use type 2, giving 18 through 82.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ArchVersion != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ArchVersion);
      }
      if (ClientVersion.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ClientVersion);
      }
      if (DeviceId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DeviceId);
      }
      if (GameId.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(GameId);
      }
      if (GameToken.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(GameToken);
      }
      if (Imei.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Imei);
      }
      if (ResVersion.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(ResVersion);
      }
      if (Seq != 0L) {
        output.WriteRawTag(64);
        output.WriteInt64(Seq);
      }
      if (Token.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Token);
      }
      if (UserId.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(UserId);
      }
    }

    /// <summary>
    /// Must stay in step with WriteTo, because the library sizes output buffers and length prefixes
    /// from it; e.g. ArchVersion 2 and UserId "u1" give (1 + 1) + (1 + 1 + 2) = 6 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ArchVersion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ArchVersion);
      }
      if (ClientVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientVersion);
      }
      if (DeviceId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceId);
      }
      if (GameId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GameId);
      }
      if (GameToken.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GameToken);
      }
      if (Imei.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Imei);
      }
      if (ResVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResVersion);
      }
      if (Seq != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Seq);
      }
      if (Token.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Token);
      }
      if (UserId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserId);
      }
      return size;
    }

    /// <summary>
    /// Fields may arrive in any order; each recognised tag overwrites its property, so the last
    /// value wins, and missing fields keep their prior values.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped without error, including a known field number sent
            // with a different wire type, since that yields a different tag value.
            input.SkipLastField();
            break;
          case 8: {
            ArchVersion = input.ReadInt32();
            break;
          }
          case 18: {
            ClientVersion = input.ReadString();
            break;
          }
          case 26: {
            DeviceId = input.ReadString();
            break;
          }
          case 34: {
            GameId = input.ReadString();
            break;
          }
          case 42: {
            GameToken = input.ReadString();
            break;
          }
          case 50: {
            Imei = input.ReadString();
            break;
          }
          case 58: {
            ResVersion = input.ReadString();
            break;
          }
          case 64: {
            // Seq is read as a plain varint, so a negative value arrives as its ten-byte
            // two's-complement encoding.
            Seq = input.ReadInt64();
            break;
          }
          case 74: {
            Token = input.ReadString();
            break;
          }
          case 82: {
            UserId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
