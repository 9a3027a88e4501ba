/*
 * Defines four protobuf message classes for league standings: LeagueUpdate, its nested SeasonEnd
 * and LeaguePosition, and the field-less LeagueResultsSeen. Each class follows the same cycle.
 * MergeFrom(CodedInputStream) reads tagged fields into private backing fields, WriteTo emits the
 * non-default ones in field-number order, and CalculateSize predicts exactly the bytes WriteTo
 * will produce, so those two must change together. LeagueUpdate holds a list of LeaguePosition and
 * an optional SeasonEnd, which in turn holds an optional Chest and its own LeaguePosition list.
 * Scalars at zero or false are never written and never override values in a message-to-message
 * merge, so a zero cannot be told apart from an absent field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Com.Dorvoro.Mango.Pvp.Messages {

  public sealed partial class LeagueUpdate : pb::IMessage<LeagueUpdate> {
    /// <summary>
    /// Shared parser whose factory gives each parse a fresh empty LeagueUpdate, which
    /// MergeFrom(CodedInputStream) then fills from the input.
    /// </summary>
    private static readonly pb::MessageParser<LeagueUpdate> _parser = new pb::MessageParser<LeagueUpdate>(() => new LeagueUpdate());
    /// <summary>
    /// Codec for the ranking list. 34 is (4 &lt;&lt; 3) | 2, the wire tag for field 4 as a
    /// length-delimited message. It must agree with RankingFieldNumber and with case 34 in
    /// MergeFrom, or entries written under one tag would be skipped as unknown when read back.
    /// </summary>
    private static readonly pb::FieldCodec<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition> _repeated_ranking_codec
        = pb::FieldCodec.ForMessage(34, global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition.Parser);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeagueUpdate() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeagueUpdate(LeagueUpdate other) : this() {
      // Scalars are copied by value. The ranking list goes through RepeatedField.Clone and
      // SeasonEnd through its own Clone, so adding or removing entries on the copy leaves the
      // source's lists untouched.
      leagueId_ = other.leagueId_;
      divisionId_ = other.divisionId_;
      secondsToSeasonEnd_ = other.secondsToSeasonEnd_;
      // ranking_ is readonly but may still be assigned inside a constructor; this replaces the
      // empty list created by the field initializer.
      ranking_ = other.ranking_.Clone();
      // The null test keeps an absent season end absent in the copy instead of calling Clone on
      // null.
      SeasonEnd = other.seasonEnd_ != null ? other.SeasonEnd.Clone() : null;
      lastSeenPosition_ = other.lastSeenPosition_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LeagueUpdate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 59 is this message's position among the top-level messages of the
      // PvpMessagesReflection file descriptor; the nested types look themselves up under this
      // descriptor at indexes 0 and 1.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[59]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeagueUpdate Clone() {
      return new LeagueUpdate(this);
    }

    /// <summary>Field number for the "leagueId" field.</summary>
    public const int LeagueIdFieldNumber = 1;
    /// <summary>
    /// Wire field 1. Zero doubles as "not set": WriteTo omits it and a message merge ignores it.
    /// </summary>
    private int leagueId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LeagueId {
      get { return leagueId_; }
      set {
        leagueId_ = value;
      }
    }

    /// <summary>Field number for the "divisionId" field.</summary>
    public const int DivisionIdFieldNumber = 2;
    /// <summary>
    /// Field 2 is the only 64-bit scalar here, so it is written, sized and read with the Int64
    /// helpers rather than the Int32 ones.
    /// </summary>
    private long divisionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long DivisionId {
      get { return divisionId_; }
      set {
        divisionId_ = value;
      }
    }

    /// <summary>Field number for the "secondsToSeasonEnd" field.</summary>
    public const int SecondsToSeasonEndFieldNumber = 3;
    private int secondsToSeasonEnd_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SecondsToSeasonEnd {
      get { return secondsToSeasonEnd_; }
      set {
        secondsToSeasonEnd_ = value;
      }
    }

    /// <summary>Field number for the "ranking" field.</summary>
    public const int RankingFieldNumber = 4;
    /// <summary>
    /// Ranking has no setter, so callers fill or clear this one list in place, and both merge paths
    /// append to it rather than replace it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition> ranking_ = new pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition> Ranking {
      get { return ranking_; }
    }

    /// <summary>Field number for the "seasonEnd" field.</summary>
    public const int SeasonEndFieldNumber = 5;
    /// <summary>
    /// Null means no season end was sent. The setter accepts null, and WriteTo, CalculateSize and
    /// GetHashCode each test the field for null before using it.
    /// </summary>
    private global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.SeasonEnd seasonEnd_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.SeasonEnd SeasonEnd {
      get { return seasonEnd_; }
      set {
        seasonEnd_ = value;
      }
    }

    /// <summary>Field number for the "lastSeenPosition" field.</summary>
    public const int LastSeenPositionFieldNumber = 6;
    private int lastSeenPosition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastSeenPosition {
      get { return lastSeenPosition_; }
      set {
        lastSeenPosition_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LeagueUpdate);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LeagueUpdate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order and the first mismatch ends the check. The list
      // comparison is element by element in order, so the same positions in a different order are
      // unequal. SeasonEnd goes through object.Equals, so two nulls match.
      if (LeagueId != other.LeagueId) return false;
      if (DivisionId != other.DivisionId) return false;
      if (SecondsToSeasonEnd != other.SecondsToSeasonEnd) return false;
      if(!ranking_.Equals(other.ranking_)) return false;
      if (!object.Equals(SeasonEnd, other.SeasonEnd)) return false;
      if (LastSeenPosition != other.LastSeenPosition) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. XOR lets equal values cancel:
      // with LeagueId 5 and LastSeenPosition 5, hash goes 1 ^ 5 = 4, then 4 ^ 5 = 1, the same as
      // an all-default message.
      int hash = 1;
      if (LeagueId != 0) hash ^= LeagueId.GetHashCode();
      if (DivisionId != 0L) hash ^= DivisionId.GetHashCode();
      if (SecondsToSeasonEnd != 0) hash ^= SecondsToSeasonEnd.GetHashCode();
      hash ^= ranking_.GetHashCode();
      if (seasonEnd_ != null) hash ^= SeasonEnd.GetHashCode();
      if (LastSeenPosition != 0) hash ^= LastSeenPosition.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the fields as JSON text for logs and debugging through
      // JsonFormatter.ToDiagnosticString.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is (field number << 3) | wire type. 8, 16, 24 and 48 are fields 1, 2, 3 and 6
      // as varints, and 42 is field 5 length-delimited. The ranking codec writes one tag-34 record
      // per entry and nothing for an empty list.
      if (LeagueId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(LeagueId);
      }
      if (DivisionId != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(DivisionId);
      }
      if (SecondsToSeasonEnd != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SecondsToSeasonEnd);
      }
      ranking_.WriteTo(output, _repeated_ranking_codec);
      if (seasonEnd_ != null) {
        output.WriteRawTag(42);
        // WriteMessage writes the nested message's length prefix followed by its own WriteTo
        // output.
        output.WriteMessage(SeasonEnd);
      }
      if (LastSeenPosition != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(LastSeenPosition);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors WriteTo field by field: each present scalar costs one tag byte plus its varint
      // length. For example, LeagueId 300 takes 1 + 2 = 3 bytes, while a negative int32 is
      // sign-extended to a 10-byte varint, so LastSeenPosition -1 costs 11.
      int size = 0;
      if (LeagueId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LeagueId);
      }
      if (DivisionId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(DivisionId);
      }
      if (SecondsToSeasonEnd != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SecondsToSeasonEnd);
      }
      size += ranking_.CalculateSize(_repeated_ranking_codec);
      if (seasonEnd_ != null) {
        // ComputeMessageSize counts the length prefix plus the nested SeasonEnd's own
        // CalculateSize result.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SeasonEnd);
      }
      if (LastSeenPosition != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastSeenPosition);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LeagueUpdate other) {
      // Merging null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Non-zero scalars from other overwrite ours. A zero in other leaves our value as it is, so
      // this merge can never reset a field to zero.
      if (other.LeagueId != 0) {
        LeagueId = other.LeagueId;
      }
      if (other.DivisionId != 0L) {
        DivisionId = other.DivisionId;
      }
      if (other.SecondsToSeasonEnd != 0) {
        SecondsToSeasonEnd = other.SecondsToSeasonEnd;
      }
      // Entries are appended, never replaced: merging a two-entry ranking into a three-entry one
      // leaves five, in that order.
      ranking_.Add(other.ranking_);
      if (other.seasonEnd_ != null) {
        // A missing SeasonEnd is created empty first so other's nested fields merge into our own
        // instance instead of being shared by reference.
        if (seasonEnd_ == null) {
          seasonEnd_ = new global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.SeasonEnd();
        }
        SeasonEnd.MergeFrom(other.SeasonEnd);
      }
      if (other.LastSeenPosition != 0) {
        LastSeenPosition = other.LastSeenPosition;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of input. Unknown tags, and known field
      // numbers arriving with an unexpected wire type, fall to default and are skipped.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Unlike the message merge, a zero read here is assigned, and a later record for the
            // same field overwrites an earlier one.
            LeagueId = input.ReadInt32();
            break;
          }
          case 16: {
            DivisionId = input.ReadInt64();
            break;
          }
          case 24: {
            SecondsToSeasonEnd = input.ReadInt32();
            break;
          }
          case 34: {
            // Each tag-34 record adds one LeaguePosition, so records accumulate in arrival order
            // after any existing entries.
            ranking_.AddEntriesFrom(input, _repeated_ranking_codec);
            break;
          }
          case 42: {
            // A second tag-42 record merges into the SeasonEnd already built rather than replacing
            // it.
            if (seasonEnd_ == null) {
              seasonEnd_ = new global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.SeasonEnd();
            }
            input.ReadMessage(seasonEnd_);
            break;
          }
          case 48: {
            LastSeenPosition = input.ReadInt32();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the LeagueUpdate message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// Win, promotion and others
      /// </summary>
      public sealed partial class SeasonEnd : pb::IMessage<SeasonEnd> {
        /// <summary>
        /// Parser whose factory starts every parse from an empty SeasonEnd.
        /// </summary>
        private static readonly pb::MessageParser<SeasonEnd> _parser = new pb::MessageParser<SeasonEnd>(() => new SeasonEnd());
        /// <summary>
        /// Same entry type as LeagueUpdate's ranking, but at field 7, so the tag is (7 &lt;&lt; 3)
        /// | 2 = 58. It must agree with RankingFieldNumber and case 58 below.
        /// </summary>
        private static readonly pb::FieldCodec<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition> _repeated_ranking_codec
            = pb::FieldCodec.ForMessage(58, global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition.Parser);

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SeasonEnd() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SeasonEnd(SeasonEnd other) : this() {
          // Chest is cloned only when present; assigning through the property leaves null for an
          // absent chest. The ranking list is cloned so the copy's list is independent.
          Chest = other.chest_ != null ? other.Chest.Clone() : null;
          position_ = other.position_;
          relegation_ = other.relegation_;
          promotion_ = other.promotion_;
          leagueId_ = other.leagueId_;
          nextLeagueId_ = other.nextLeagueId_;
          ranking_ = other.ranking_.Clone();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<SeasonEnd> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Index 0 ties this type to the first nested message in LeagueUpdate's descriptor;
          // LeaguePosition uses index 1.
          get { return global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SeasonEnd Clone() {
          return new SeasonEnd(this);
        }

        /// <summary>Field number for the "chest" field.</summary>
        public const int ChestFieldNumber = 1;
        /// <summary>
        /// Each method below tests chest_ against null before use, so null is a valid resting state
        /// for this field.
        /// </summary>
        private global::Com.Dorvoro.Mango.Pvp.Messages.Chest chest_;

        /// <summary>
        /// null if now gold earned
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Com.Dorvoro.Mango.Pvp.Messages.Chest Chest {
          get { return chest_; }
          set {
            chest_ = value;
          }
        }

        /// <summary>Field number for the "position" field.</summary>
        public const int PositionFieldNumber = 2;
        private int position_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Position {
          get { return position_; }
          set {
            position_ = value;
          }
        }

        /// <summary>Field number for the "relegation" field.</summary>
        public const int RelegationFieldNumber = 3;
        /// <summary>
        /// Relegation and Promotion are separate fields; nothing in this class stops both from
        /// being true at once.
        /// </summary>
        private bool relegation_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Relegation {
          get { return relegation_; }
          set {
            relegation_ = value;
          }
        }

        /// <summary>Field number for the "promotion" field.</summary>
        public const int PromotionFieldNumber = 4;
        private bool promotion_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Promotion {
          get { return promotion_; }
          set {
            promotion_ = value;
          }
        }

        /// <summary>Field number for the "leagueId" field.</summary>
        public const int LeagueIdFieldNumber = 5;
        private int leagueId_;

        /// <summary>
        /// previous leagueId
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int LeagueId {
          get { return leagueId_; }
          set {
            leagueId_ = value;
          }
        }

        /// <summary>Field number for the "nextLeagueId" field.</summary>
        public const int NextLeagueIdFieldNumber = 6;
        private int nextLeagueId_;

        /// <summary>
        /// Might differ from the current leagueId, if promotion / relegation has been applied.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int NextLeagueId {
          get { return nextLeagueId_; }
          set {
            nextLeagueId_ = value;
          }
        }

        /// <summary>Field number for the "ranking" field.</summary>
        public const int RankingFieldNumber = 7;
        /// <summary>
        /// Season-end ranking, separate from LeagueUpdate.Ranking. It has no setter, so it is
        /// filled and cleared in place.
        /// </summary>
        private readonly pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition> ranking_ = new pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Types.LeaguePosition> Ranking {
          get { return ranking_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as SeasonEnd);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(SeasonEnd other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Chest is compared with object.Equals, so two absent chests match. The ranking
          // comparison is ordered and element-wise.
          if (!object.Equals(Chest, other.Chest)) return false;
          if (Position != other.Position) return false;
          if (Relegation != other.Relegation) return false;
          if (Promotion != other.Promotion) return false;
          if (LeagueId != other.LeagueId) return false;
          if (NextLeagueId != other.NextLeagueId) return false;
          if(!ranking_.Equals(other.ranking_)) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Booleans are mixed in only when true, and bool.GetHashCode of true is 1: Relegation
          // alone turns the starting 1 into 0, and adding Promotion brings it back to 1.
          int hash = 1;
          if (chest_ != null) hash ^= Chest.GetHashCode();
          if (Position != 0) hash ^= Position.GetHashCode();
          if (Relegation != false) hash ^= Relegation.GetHashCode();
          if (Promotion != false) hash ^= Promotion.GetHashCode();
          if (LeagueId != 0) hash ^= LeagueId.GetHashCode();
          if (NextLeagueId != 0) hash ^= NextLeagueId.GetHashCode();
          hash ^= ranking_.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tags 10 and 58 are length-delimited fields 1 and 7. Tags 16 to 48 are varint fields 2
          // to 6. Booleans are written only when true, as a single varint byte.
          if (chest_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(Chest);
          }
          if (Position != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Position);
          }
          if (Relegation != false) {
            output.WriteRawTag(24);
            output.WriteBool(Relegation);
          }
          if (Promotion != false) {
            output.WriteRawTag(32);
            output.WriteBool(Promotion);
          }
          if (LeagueId != 0) {
            output.WriteRawTag(40);
            output.WriteInt32(LeagueId);
          }
          if (NextLeagueId != 0) {
            output.WriteRawTag(48);
            output.WriteInt32(NextLeagueId);
          }
          ranking_.WriteTo(output, _repeated_ranking_codec);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (chest_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Chest);
          }
          if (Position != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Position);
          }
          if (Relegation != false) {
            // A true bool always costs one tag byte plus one value byte, so no helper call is
            // needed.
            size += 1 + 1;
          }
          if (Promotion != false) {
            size += 1 + 1;
          }
          if (LeagueId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(LeagueId);
          }
          if (NextLeagueId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(NextLeagueId);
          }
          size += ranking_.CalculateSize(_repeated_ranking_codec);
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(SeasonEnd other) {
          if (other == null) {
            return;
          }
          // Chest merges recursively into a newly created empty instance when ours is absent.
          if (other.chest_ != null) {
            if (chest_ == null) {
              chest_ = new global::Com.Dorvoro.Mango.Pvp.Messages.Chest();
            }
            Chest.MergeFrom(other.Chest);
          }
          if (other.Position != 0) {
            Position = other.Position;
          }
          // A false in other never clears our flag, so this merge can set a flag to true but never
          // back to false.
          if (other.Relegation != false) {
            Relegation = other.Relegation;
          }
          if (other.Promotion != false) {
            Promotion = other.Promotion;
          }
          if (other.LeagueId != 0) {
            LeagueId = other.LeagueId;
          }
          if (other.NextLeagueId != 0) {
            NextLeagueId = other.NextLeagueId;
          }
          // Appends other's entries after ours.
          ranking_.Add(other.ranking_);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Same loop as LeagueUpdate's reader, covering seven fields; unrecognised tags are
          // skipped rather than rejected.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                // A repeated chest record merges into the existing Chest rather than replacing it.
                if (chest_ == null) {
                  chest_ = new global::Com.Dorvoro.Mango.Pvp.Messages.Chest();
                }
                input.ReadMessage(chest_);
                break;
              }
              case 16: {
                Position = input.ReadInt32();
                break;
              }
              case 24: {
                // ReadBool treats any non-zero varint as true.
                Relegation = input.ReadBool();
                break;
              }
              case 32: {
                Promotion = input.ReadBool();
                break;
              }
              case 40: {
                LeagueId = input.ReadInt32();
                break;
              }
              case 48: {
                NextLeagueId = input.ReadInt32();
                break;
              }
              case 58: {
                ranking_.AddEntriesFrom(input, _repeated_ranking_codec);
                break;
              }
            }
          }
        }

      }

      public sealed partial class LeaguePosition : pb::IMessage<LeaguePosition> {
        /// <summary>
        /// Parser whose factory starts every parse from an empty LeaguePosition.
        /// </summary>
        private static readonly pb::MessageParser<LeaguePosition> _parser = new pb::MessageParser<LeaguePosition>(() => new LeaguePosition());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LeaguePosition() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LeaguePosition(LeaguePosition other) : this() {
          // Player is cloned only when present. The three int fields are copied by value.
          Player = other.player_ != null ? other.Player.Clone() : null;
          postion_ = other.postion_;
          score_ = other.score_;
          nextLeagueDelta_ = other.nextLeagueDelta_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<LeaguePosition> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Index 1 selects the second nested message in LeagueUpdate's descriptor.
          get { return global::Com.Dorvoro.Mango.Pvp.Messages.LeagueUpdate.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LeaguePosition Clone() {
          return new LeaguePosition(this);
        }

        /// <summary>Field number for the "player" field.</summary>
        public const int PlayerFieldNumber = 1;
        /// <summary>
        /// Player message from the Roommultiplayer namespace. Null means no player was sent, and
        /// each method checks player_ before use.
        /// </summary>
        private global::Com.Dorvoro.Roommultiplayer.Messages.PlayerMessage player_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Com.Dorvoro.Roommultiplayer.Messages.PlayerMessage Player {
          get { return player_; }
          set {
            player_ = value;
          }
        }

        /// <summary>Field number for the "postion" field.</summary>
        public const int PostionFieldNumber = 2;
        /// <summary>
        /// Encoded by field number 2, so the member's spelling has no effect on the binary format.
        /// </summary>
        private int postion_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Postion {
          get { return postion_; }
          set {
            postion_ = value;
          }
        }

        /// <summary>Field number for the "score" field.</summary>
        public const int ScoreFieldNumber = 3;
        private int score_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Score {
          get { return score_; }
          set {
            score_ = value;
          }
        }

        /// <summary>Field number for the "nextLeagueDelta" field.</summary>
        public const int NextLeagueDeltaFieldNumber = 4;
        /// <summary>
        /// Signed int32: a negative delta is accepted but costs a 10-byte varint on the wire, as
        /// CalculateSize reflects.
        /// </summary>
        private int nextLeagueDelta_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int NextLeagueDelta {
          get { return nextLeagueDelta_; }
          set {
            nextLeagueDelta_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as LeaguePosition);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(LeaguePosition other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Player is compared with object.Equals, so two absent players count as equal.
          if (!object.Equals(Player, other.Player)) return false;
          if (Postion != other.Postion) return false;
          if (Score != other.Score) return false;
          if (NextLeagueDelta != other.NextLeagueDelta) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Only non-default fields contribute, so a position with every field at default hashes
          // to 1.
          int hash = 1;
          if (player_ != null) hash ^= Player.GetHashCode();
          if (Postion != 0) hash ^= Postion.GetHashCode();
          if (Score != 0) hash ^= Score.GetHashCode();
          if (NextLeagueDelta != 0) hash ^= NextLeagueDelta.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tag 10 is field 1, length-delimited; 16, 24 and 32 are varint fields 2 to 4. An
          // all-default position writes zero bytes here but still appears as an empty
          // length-prefixed entry in its parent's ranking list.
          if (player_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(Player);
          }
          if (Postion != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Postion);
          }
          if (Score != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Score);
          }
          if (NextLeagueDelta != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(NextLeagueDelta);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // For example, Postion 3 and Score 1200 cost 1 + 1 for Postion plus 1 + 2 for Score,
          // since 1200 needs two varint bytes: 5 in total.
          int size = 0;
          if (player_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Player);
          }
          if (Postion != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Postion);
          }
          if (Score != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
          }
          if (NextLeagueDelta != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(NextLeagueDelta);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(LeaguePosition other) {
          if (other == null) {
            return;
          }
          // A missing Player is created empty first so the two players' fields combine instead of
          // sharing other's instance.
          if (other.player_ != null) {
            if (player_ == null) {
              player_ = new global::Com.Dorvoro.Roommultiplayer.Messages.PlayerMessage();
            }
            Player.MergeFrom(other.Player);
          }
          if (other.Postion != 0) {
            Postion = other.Postion;
          }
          if (other.Score != 0) {
            Score = other.Score;
          }
          if (other.NextLeagueDelta != 0) {
            NextLeagueDelta = other.NextLeagueDelta;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads until end of input; unknown or mistyped tags are skipped.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                if (player_ == null) {
                  player_ = new global::Com.Dorvoro.Roommultiplayer.Messages.PlayerMessage();
                }
                input.ReadMessage(player_);
                break;
              }
              case 16: {
                // A repeated record for the same field overwrites the earlier value.
                Postion = input.ReadInt32();
                break;
              }
              case 24: {
                Score = input.ReadInt32();
                break;
              }
              case 32: {
                NextLeagueDelta = input.ReadInt32();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

  public sealed partial class LeagueResultsSeen : pb::IMessage<LeagueResultsSeen> {
    /// <summary>
    /// Parser for a message with no fields: parsing consumes whatever fields the input holds and
    /// discards them.
    /// </summary>
    private static readonly pb::MessageParser<LeagueResultsSeen> _parser = new pb::MessageParser<LeagueResultsSeen>(() => new LeagueResultsSeen());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeagueResultsSeen() {
    }

    /// <summary>
    /// There are no fields to copy, so the copy differs from the source only by identity.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeagueResultsSeen(LeagueResultsSeen other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LeagueResultsSeen> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 60 follows LeagueUpdate's 59 in the same file descriptor's list of top-level
      // messages.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[60]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeagueResultsSeen Clone() {
      return new LeagueResultsSeen(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LeagueResultsSeen);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LeagueResultsSeen other) {
      // Any two non-null instances are equal, because there are no fields to compare.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Constant 1, consistent with every instance being equal to every other.
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes nothing, so the serialized form is zero bytes; CalculateSize agrees by returning 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LeagueResultsSeen other) {
      // Merging null or another instance both leave this message unchanged.
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag is unknown here and skipped, so any input of well-formed fields parses to the
      // same empty message.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

}

#endregion

#endregion Designer generated code
