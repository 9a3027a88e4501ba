/*
 * The state a client needs to re-enter a running match is held in one message with thirteen
 * fields: nested room, opponent, fishery and fish messages, a repeated list of selected powerplay
 * ids, and scalar round, state, timer and rod-cast values. WriteTo emits the set fields in
 * field-number order. CalculateSize must predict exactly those bytes, and
 * MergeFrom(CodedInputStream) reads them back, so a change to one of the three needs the same
 * change in the other two. A nested message left null counts as absent and scalars at zero or
 * false count as unset. The copy constructor deep-clones nested messages and the list, while both
 * merge paths merge into existing nested instances instead of replacing them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Mango.Pvp.Messages {

  /// <summary>
  /// Concrete rejoin messages.
  /// Message definition for Room Join response
  /// </summary>
  public sealed class MatchRejoin : pb::IMessage<MatchRejoin> {
    /// <summary>
    /// Parser creates an empty instance and fills it from the input, so every parse starts from a
    /// fresh object.
    /// </summary>
    private static readonly pb::MessageParser<MatchRejoin> _parser = new pb::MessageParser<MatchRejoin>(() => new MatchRejoin());
    /// <summary>
    /// Tag 18 is (field 2 &lt;&lt; 3) | wire type 2, length-delimited, so the list is written
    /// packed: one tag, a byte length, then all varints. For [1, 2, 3] that is 18, 3, 1, 2, 3, five
    /// bytes, and an empty list writes nothing.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_selectedPowerplays_codec
        = pb::FieldCodec.ForInt32(18);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchRejoin() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchRejoin(MatchRejoin other) : this() {
      // Each nested message is cloned only when present and stays null otherwise, and the list is
      // cloned too, so editing the copy never changes the original.
      RoomInfo = other.roomInfo_ != null ? other.RoomInfo.Clone() : null;
      selectedPowerplays_ = other.selectedPowerplays_.Clone();
      OpponentInfo = other.opponentInfo_ != null ? other.OpponentInfo.Clone() : null;
      roomId_ = other.roomId_;
      targetFishId_ = other.targetFishId_;
      currentMiniround_ = other.currentMiniround_;
      fishLost_ = other.fishLost_;
      state_ = other.state_;
      FisheryInit = other.fisheryInit_ != null ? other.FisheryInit.Clone() : null;
      secondsToMiniroundEnd_ = other.secondsToMiniroundEnd_;
      rodCastX_ = other.rodCastX_;
      rodCastY_ = other.rodCastY_;
      Fish = other.fish_ != null ? other.Fish.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MatchRejoin> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 54 must match this message's position in the reflection descriptor's message list.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[54]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchRejoin Clone() {
      return new MatchRejoin(this);
    }

    /// <summary>Field number for the "room_info" field.</summary>
    public const int RoomInfoFieldNumber = 1;
    /// <summary>
    /// Null means the room info is absent, and the setter accepts null to clear it.
    /// </summary>
    private global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse roomInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse RoomInfo {
      get { return roomInfo_; }
      set {
        roomInfo_ = value;
      }
    }

    /// <summary>Field number for the "selectedPowerplays" field.</summary>
    public const int SelectedPowerplaysFieldNumber = 2;
    /// <summary>
    /// The list is readonly with no setter, so callers edit it in place with Add or Clear. It is
    /// therefore never null, which lets the other methods use it without checks.
    /// </summary>
    private readonly pbc::RepeatedField<int> selectedPowerplays_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SelectedPowerplays {
      get { return selectedPowerplays_; }
    }

    /// <summary>Field number for the "opponent_info" field.</summary>
    public const int OpponentInfoFieldNumber = 3;
    private global::Com.Dorvoro.Mango.Pvp.Messages.OpponentInfoResponse opponentInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Com.Dorvoro.Mango.Pvp.Messages.OpponentInfoResponse OpponentInfo {
      get { return opponentInfo_; }
      set {
        opponentInfo_ = value;
      }
    }

    /// <summary>Field number for the "room_id" field.</summary>
    public const int RoomIdFieldNumber = 4;
    private int roomId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RoomId {
      get { return roomId_; }
      set {
        roomId_ = value;
      }
    }

    /// <summary>Field number for the "target_fish_id" field.</summary>
    public const int TargetFishIdFieldNumber = 5;
    private int targetFishId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetFishId {
      get { return targetFishId_; }
      set {
        targetFishId_ = value;
      }
    }

    /// <summary>Field number for the "current_miniround" field.</summary>
    public const int CurrentMiniroundFieldNumber = 6;
    private int currentMiniround_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentMiniround {
      get { return currentMiniround_; }
      set {
        currentMiniround_ = value;
      }
    }

    /// <summary>Field number for the "fish_lost" field.</summary>
    public const int FishLostFieldNumber = 7;
    private bool fishLost_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool FishLost {
      get { return fishLost_; }
      set {
        fishLost_ = value;
      }
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 8;
    /// <summary>
    /// State is a plain int with no range check, so any value is stored and sent as given.
    /// </summary>
    private int state_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "fisheryInit" field.</summary>
    public const int FisheryInitFieldNumber = 9;
    private global::Com.Dorvoro.Mango.Pvp.Messages.FisheryInit fisheryInit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Com.Dorvoro.Mango.Pvp.Messages.FisheryInit FisheryInit {
      get { return fisheryInit_; }
      set {
        fisheryInit_ = value;
      }
    }

    /// <summary>Field number for the "secondsToMiniroundEnd" field.</summary>
    public const int SecondsToMiniroundEndFieldNumber = 10;
    private int secondsToMiniroundEnd_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SecondsToMiniroundEnd {
      get { return secondsToMiniroundEnd_; }
      set {
        secondsToMiniroundEnd_ = value;
      }
    }

    /// <summary>Field number for the "rodCastX" field.</summary>
    public const int RodCastXFieldNumber = 11;
    private double rodCastX_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double RodCastX {
      get { return rodCastX_; }
      set {
        rodCastX_ = value;
      }
    }

    /// <summary>Field number for the "rodCastY" field.</summary>
    public const int RodCastYFieldNumber = 12;
    private double rodCastY_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double RodCastY {
      get { return rodCastY_; }
      set {
        rodCastY_ = value;
      }
    }

    /// <summary>Field number for the "fish" field.</summary>
    public const int FishFieldNumber = 13;
    private global::Com.Dorvoro.Mango.Pvp.Messages.Fish fish_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Com.Dorvoro.Mango.Pvp.Messages.Fish Fish {
      get { return fish_; }
      set {
        fish_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MatchRejoin);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MatchRejoin other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as different, and otherwise uses the
      // nested message's own Equals, so the comparison is by value all the way down.
      if (!object.Equals(RoomInfo, other.RoomInfo)) return false;
      // The lists must hold the same ids in the same order; [1, 2] and [2, 1] differ.
      if(!selectedPowerplays_.Equals(other.selectedPowerplays_)) return false;
      if (!object.Equals(OpponentInfo, other.OpponentInfo)) return false;
      if (RoomId != other.RoomId) return false;
      if (TargetFishId != other.TargetFishId) return false;
      if (CurrentMiniround != other.CurrentMiniround) return false;
      if (FishLost != other.FishLost) return false;
      if (State != other.State) return false;
      if (!object.Equals(FisheryInit, other.FisheryInit)) return false;
      if (SecondsToMiniroundEnd != other.SecondsToMiniroundEnd) return false;
      if (RodCastX != other.RodCastX) return false;
      if (RodCastY != other.RodCastY) return false;
      if (!object.Equals(Fish, other.Fish)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (roomInfo_ != null) hash ^= RoomInfo.GetHashCode();
      // Unlike the scalars, the list's hash is always mixed in, even when it is empty.
      hash ^= selectedPowerplays_.GetHashCode();
      if (opponentInfo_ != null) hash ^= OpponentInfo.GetHashCode();
      if (RoomId != 0) hash ^= RoomId.GetHashCode();
      if (TargetFishId != 0) hash ^= TargetFishId.GetHashCode();
      if (CurrentMiniround != 0) hash ^= CurrentMiniround.GetHashCode();
      if (FishLost != false) hash ^= FishLost.GetHashCode();
      if (State != 0) hash ^= State.GetHashCode();
      if (fisheryInit_ != null) hash ^= FisheryInit.GetHashCode();
      if (SecondsToMiniroundEnd != 0) hash ^= SecondsToMiniroundEnd.GetHashCode();
      if (RodCastX != 0D) hash ^= RodCastX.GetHashCode();
      if (RodCastY != 0D) hash ^= RodCastY.GetHashCode();
      if (fish_ != null) hash ^= Fish.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is (field 1 << 3) | 2. WriteMessage writes the nested message's length first and
      // then its bytes.
      if (roomInfo_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(RoomInfo);
      }
      // With the packed codec this emits tag 18 and a length only when the list has entries.
      selectedPowerplays_.WriteTo(output, _repeated_selectedPowerplays_codec);
      if (opponentInfo_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(OpponentInfo);
      }
      if (RoomId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(RoomId);
      }
      if (TargetFishId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TargetFishId);
      }
      if (CurrentMiniround != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(CurrentMiniround);
      }
      if (FishLost != false) {
        // Tag 56 is (7 << 3) | 0, and false is never written.
        output.WriteRawTag(56);
        output.WriteBool(FishLost);
      }
      if (State != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(State);
      }
      if (fisheryInit_ != null) {
        // Tag 74 is (9 << 3) | 2, a length-delimited nested message.
        output.WriteRawTag(74);
        output.WriteMessage(FisheryInit);
      }
      if (SecondsToMiniroundEnd != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(SecondsToMiniroundEnd);
      }
      if (RodCastX != 0D) {
        // Tag 89 is (11 << 3) | 1, fixed 64-bit, and the same rule gives 97 for field 12.
        output.WriteRawTag(89);
        output.WriteDouble(RodCastX);
      }
      if (RodCastY != 0D) {
        output.WriteRawTag(97);
        output.WriteDouble(RodCastY);
      }
      if (fish_ != null) {
        // Tag 106 is (13 << 3) | 2.
        output.WriteRawTag(106);
        output.WriteMessage(Fish);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (roomInfo_ != null) {
        // Every field number is at most 15, so each tag takes one byte. ComputeMessageSize counts
        // the nested body plus its length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoomInfo);
      }
      // For the list [1, 2, 3] this adds 5: one tag byte, one length byte and three one-byte
      // varints.
      size += selectedPowerplays_.CalculateSize(_repeated_selectedPowerplays_codec);
      if (opponentInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OpponentInfo);
      }
      if (RoomId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomId);
      }
      if (TargetFishId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetFishId);
      }
      if (CurrentMiniround != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentMiniround);
      }
      if (FishLost != false) {
        // A bool is one tag byte plus one byte for true.
        size += 1 + 1;
      }
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(State);
      }
      if (fisheryInit_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FisheryInit);
      }
      if (SecondsToMiniroundEnd != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SecondsToMiniroundEnd);
      }
      if (RodCastX != 0D) {
        // A double always takes 8 fixed bytes whatever its value, so it adds 1 + 8 = 9.
        size += 1 + 8;
      }
      if (RodCastY != 0D) {
        size += 1 + 8;
      }
      if (fish_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Fish);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MatchRejoin other) {
      if (other == null) {
        return;
      }
      // A nested message is created empty when missing and then merged field by field, so its
      // existing fields that other leaves unset survive the merge.
      if (other.roomInfo_ != null) {
        if (roomInfo_ == null) {
          roomInfo_ = new global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse();
        }
        RoomInfo.MergeFrom(other.RoomInfo);
      }
      // Add appends instead of replacing, so merging [3] into [1, 2] gives [1, 2, 3], and merging
      // the same message twice duplicates its entries.
      selectedPowerplays_.Add(other.selectedPowerplays_);
      if (other.opponentInfo_ != null) {
        if (opponentInfo_ == null) {
          opponentInfo_ = new global::Com.Dorvoro.Mango.Pvp.Messages.OpponentInfoResponse();
        }
        OpponentInfo.MergeFrom(other.OpponentInfo);
      }
      if (other.RoomId != 0) {
        RoomId = other.RoomId;
      }
      if (other.TargetFishId != 0) {
        TargetFishId = other.TargetFishId;
      }
      if (other.CurrentMiniround != 0) {
        CurrentMiniround = other.CurrentMiniround;
      }
      // Only true is copied, so a merge cannot turn FishLost back to false.
      if (other.FishLost != false) {
        FishLost = other.FishLost;
      }
      if (other.State != 0) {
        State = other.State;
      }
      if (other.fisheryInit_ != null) {
        if (fisheryInit_ == null) {
          fisheryInit_ = new global::Com.Dorvoro.Mango.Pvp.Messages.FisheryInit();
        }
        FisheryInit.MergeFrom(other.FisheryInit);
      }
      if (other.SecondsToMiniroundEnd != 0) {
        SecondsToMiniroundEnd = other.SecondsToMiniroundEnd;
      }
      if (other.RodCastX != 0D) {
        RodCastX = other.RodCastX;
      }
      if (other.RodCastY != 0D) {
        RodCastY = other.RodCastY;
      }
      if (other.fish_ != null) {
        if (fish_ == null) {
          fish_ = new global::Com.Dorvoro.Mango.Pvp.Messages.Fish();
        }
        Fish.MergeFrom(other.Fish);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input or length limit. Tags not
      // listed are skipped and not kept.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, later occurrences merge into the same instance
            // instead of replacing it.
            if (roomInfo_ == null) {
              roomInfo_ = new global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse();
            }
            input.ReadMessage(roomInfo_);
            break;
          }
          // Both encodings are accepted: 18 is the packed form and 16, (2 << 3) | 0, is one
          // unpacked varint. Either way the values are appended to what the list already holds.
          case 18:
          case 16: {
            selectedPowerplays_.AddEntriesFrom(input, _repeated_selectedPowerplays_codec);
            break;
          }
          case 26: {
            if (opponentInfo_ == null) {
              opponentInfo_ = new global::Com.Dorvoro.Mango.Pvp.Messages.OpponentInfoResponse();
            }
            input.ReadMessage(opponentInfo_);
            break;
          }
          case 32: {
            RoomId = input.ReadInt32();
            break;
          }
          case 40: {
            TargetFishId = input.ReadInt32();
            break;
          }
          case 48: {
            CurrentMiniround = input.ReadInt32();
            break;
          }
          case 56: {
            FishLost = input.ReadBool();
            break;
          }
          case 64: {
            State = input.ReadInt32();
            break;
          }
          case 74: {
            if (fisheryInit_ == null) {
              fisheryInit_ = new global::Com.Dorvoro.Mango.Pvp.Messages.FisheryInit();
            }
            input.ReadMessage(fisheryInit_);
            break;
          }
          case 80: {
            SecondsToMiniroundEnd = input.ReadInt32();
            break;
          }
          case 89: {
            // Tag 89 reads 8 fixed bytes into a double, and tag 97 below does the same for
            // RodCastY.
            RodCastX = input.ReadDouble();
            break;
          }
          case 97: {
            RodCastY = input.ReadDouble();
            break;
          }
          case 106: {
            if (fish_ == null) {
              fish_ = new global::Com.Dorvoro.Mango.Pvp.Messages.Fish();
            }
            input.ReadMessage(fish_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
