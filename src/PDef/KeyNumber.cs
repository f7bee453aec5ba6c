/*
 * Protobuf message holding two int32 fields: Key as field 1 and Num as field 2. WriteTo and
 * CalculateSize skip any field equal to zero, so a message with both fields zero encodes to no
 * bytes at all. MergeFrom reads tags until the input ends, overwrites the matching field and skips
 * unknown ones. This class implements only the core IMessage members, with no equality, cloning or
 * JSON support.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace PDef {
  /// <summary>
  ///key num
  /// </summary>
  public sealed class KeyNumber : pb::IMessage {
    private static readonly pb::MessageParser<KeyNumber> _parser = new pb::MessageParser<KeyNumber>(() => new KeyNumber());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<KeyNumber> Parser { get { return _parser; } }

    public const int KeyFieldNumber = 1;
    private int key_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Key {
      get { return key_; }
      set {
        key_ = value;
      }
    }

    public const int NumFieldNumber = 2;
    private int num_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Key != 0) {
        // Tag 8 is (1 << 3) | 0, which is field 1 with varint wire type.
        output.WriteRawTag(8);
        output.WriteInt32(Key);
      }
      if (Num != 0) {
        // Tag 16 is (2 << 3) | 0, which is field 2 as a varint.
        output.WriteRawTag(16);
        output.WriteInt32(Num);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Key != 0) {
        // The size is one byte for the tag plus the varint length, so Key 300 adds 1 + 2 = 3
        // bytes. A negative int32 takes 10 varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Key);
      }
      if (Num != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are read past and thrown away, not kept for re-serialization.
            input.SkipLastField();
            break;
          case 8: {
            Key = input.ReadInt32();
            break;
          }
          case 16: {
            Num = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
