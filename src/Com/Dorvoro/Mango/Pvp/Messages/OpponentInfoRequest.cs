/*
 * Carries one 64-bit player id as a Protocol Buffers message under field number 1, and implements
 * IMessage so the Google.Protobuf runtime can parse, size, write, copy and compare it. Parsing
 * goes through the static Parser, which builds an empty instance and fills it with
 * MergeFrom(CodedInputStream). CalculateSize and WriteTo must agree on which fields are emitted. A
 * PlayerId of 0 is never written, so an absent field and an id of 0 look the same to a reader.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Mango.Pvp.Messages {

  #region Messages
  public sealed class OpponentInfoRequest : pb::IMessage<OpponentInfoRequest> {
    private static readonly pb::MessageParser<OpponentInfoRequest> _parser = new pb::MessageParser<OpponentInfoRequest>(() => new OpponentInfoRequest());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OpponentInfoRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Returns entry 2 of the message type list in PvpMessagesReflection.Descriptor, so this
      // class matches only while that position holds this message.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OpponentInfoRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OpponentInfoRequest(OpponentInfoRequest other) : this() {
      playerId_ = other.playerId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OpponentInfoRequest Clone() {
      return new OpponentInfoRequest(this);
    }

    /// <summary>Field number for the "playerId" field.</summary>
    public const int PlayerIdFieldNumber = 1;
    private long playerId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OpponentInfoRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OpponentInfoRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PlayerId != other.PlayerId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The field goes into the XOR only when it is non-zero, in line with Equals, where two
      // default ids compare equal. For PlayerId 5, long hashing gives 5 and the result is 1 ^ 5 =
      // 4.
      if (PlayerId != 0L) hash ^= PlayerId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 times 8 plus wire type 0 (varint). An id of 300 writes the tag byte and
      // then two varint bytes. A negative id takes ten varint bytes.
      if (PlayerId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(PlayerId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PlayerId != 0L) {
        // This is one byte for the tag plus the varint length, so 300 gives 1 + 2 = 3. It must
        // match what WriteTo emits.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(PlayerId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OpponentInfoRequest other) {
      if (other == null) {
        return;
      }
      // Only a non-zero id overwrites, so merging can never reset PlayerId back to 0.
      if (other.PlayerId != 0L) {
        PlayerId = other.PlayerId;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. An unrecognised tag is skipped
      // and its data is dropped. If field 1 appears twice, the last value read is kept.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PlayerId = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
