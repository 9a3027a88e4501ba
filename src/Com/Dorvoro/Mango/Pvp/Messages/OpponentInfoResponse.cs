/*
 * Describes an opponent as a Protocol Buffers message holding a reel, a rod and a third gear slot
 * (each a GearPiece), a Fish and an integer state, and implements IMessage for the Google.Protobuf
 * runtime. The static Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream). WriteTo and CalculateSize test presence in the same order, so a
 * buffer sized by one fits what the other writes. Submessage fields stay null until they are set
 * or read, and a null field is left off the wire, as is a State of 0. Merging folds submessages
 * into existing ones instead of replacing them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Mango.Pvp.Messages {

  #region Messages
  public sealed class OpponentInfoResponse : pb::IMessage<OpponentInfoResponse> {
    private static readonly pb::MessageParser<OpponentInfoResponse> _parser = new pb::MessageParser<OpponentInfoResponse>(() => new OpponentInfoResponse());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OpponentInfoResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Entry 3 of the message type list in PvpMessagesReflection.Descriptor. This index ties the
      // class to that position.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OpponentInfoResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OpponentInfoResponse(OpponentInfoResponse other) : this() {
      // Each present submessage is copied through its own Clone rather than by reference, and a
      // null one stays null. Editing the copy's Reel or Rod therefore does not reach this
      // instance's objects, as far as those Clone methods copy.
      Reel = other.reel_ != null ? other.Reel.Clone() : null;
      Fish = other.fish_ != null ? other.Fish.Clone() : null;
      state_ = other.state_;
      Rod = other.rod_ != null ? other.Rod.Clone() : null;
      Gear3 = other.gear3_ != null ? other.Gear3.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OpponentInfoResponse Clone() {
      return new OpponentInfoResponse(this);
    }

    /// <summary>Field number for the "reel" field.</summary>
    public const int ReelFieldNumber = 1;
    private GearPiece reel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GearPiece Reel {
      get { return reel_; }
      set {
        reel_ = value;
      }
    }

    /// <summary>Field number for the "fish" field.</summary>
    public const int FishFieldNumber = 2;
    private Fish fish_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Fish Fish {
      get { return fish_; }
      set {
        fish_ = value;
      }
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 3;
    private int state_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "rod" field.</summary>
    public const int RodFieldNumber = 4;
    private GearPiece rod_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GearPiece Rod {
      get { return rod_; }
      set {
        rod_ = value;
      }
    }

    /// <summary>Field number for the "gear3" field.</summary>
    public const int Gear3FieldNumber = 5;
    private GearPiece gear3_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GearPiece Gear3 {
      get { return gear3_; }
      set {
        gear3_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OpponentInfoResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OpponentInfoResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two null submessages as equal and otherwise calls the submessage's
      // Equals, so comparison is by content. It checks fields in field-number order and stops at
      // the first difference.
      if (!object.Equals(Reel, other.Reel)) return false;
      if (!object.Equals(Fish, other.Fish)) return false;
      if (State != other.State) return false;
      if (!object.Equals(Rod, other.Rod)) return false;
      if (!object.Equals(Gear3, other.Gear3)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Null submessages and a zero State add nothing to the XOR, so an instance with nothing set
      // hashes to 1, in line with Equals.
      if (reel_ != null) hash ^= Reel.GetHashCode();
      if (fish_ != null) hash ^= Fish.GetHashCode();
      if (State != 0) hash ^= State.GetHashCode();
      if (rod_ != null) hash ^= Rod.GetHashCode();
      if (gear3_ != null) hash ^= Gear3.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number times 8 plus the wire type. Tags 10, 18, 34 and 42 are fields
      // 1, 2, 4 and 5 with type 2 (length-prefixed message), and 24 is field 3 with type 0
      // (varint).
      if (reel_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Reel);
      }
      if (fish_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Fish);
      }
      if (State != 0) {
        output.WriteRawTag(24);
        // A negative State is sign-extended and takes ten varint bytes.
        output.WriteInt32(State);
      }
      if (rod_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Rod);
      }
      if (gear3_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Gear3);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (reel_ != null) {
        // ComputeMessageSize already counts the length prefix plus the nested body, so the extra 1
        // covers only the tag byte. A Reel whose body is 4 bytes adds 1 + 1 + 4 = 6.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Reel);
      }
      if (fish_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Fish);
      }
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(State);
      }
      if (rod_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Rod);
      }
      if (gear3_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Gear3);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OpponentInfoResponse other) {
      if (other == null) {
        return;
      }
      // A submessage present in other is merged into this one's, and an empty instance is created
      // first if needed. Fields set only here survive, and this instance never holds other's
      // object.
      if (other.reel_ != null) {
        if (reel_ == null) {
          reel_ = new GearPiece();
        }
        Reel.MergeFrom(other.Reel);
      }
      if (other.fish_ != null) {
        if (fish_ == null) {
          fish_ = new Fish();
        }
        Fish.MergeFrom(other.Fish);
      }
      // Only a non-zero State overwrites, so merging cannot set it back to 0.
      if (other.State != 0) {
        State = other.State;
      }
      if (other.rod_ != null) {
        if (rod_ == null) {
          rod_ = new GearPiece();
        }
        Rod.MergeFrom(other.Rod);
      }
      if (other.gear3_ != null) {
        if (gear3_ == null) {
          gear3_ = new GearPiece();
        }
        Gear3.MergeFrom(other.Gear3);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A field that occurs twice on the wire is read into the same instance, so the second
            // occurrence merges into the first rather than replacing it.
            if (reel_ == null) {
              reel_ = new GearPiece();
            }
            input.ReadMessage(reel_);
            break;
          }
          case 18: {
            if (fish_ == null) {
              fish_ = new Fish();
            }
            input.ReadMessage(fish_);
            break;
          }
          case 24: {
            State = input.ReadInt32();
            break;
          }
          case 34: {
            if (rod_ == null) {
              rod_ = new GearPiece();
            }
            input.ReadMessage(rod_);
            break;
          }
          case 42: {
            if (gear3_ == null) {
              gear3_ = new GearPiece();
            }
            input.ReadMessage(gear3_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
