/*
 * Declares InitRequest, which carries a single integer version, and InitResponse, which bundles
 * chests, gear, shop, match rejoin, unlocks, league, powerplay, collection and offer-pack
 * submessages with an update-needed flag. Both implement IMessage, and each is parsed through a
 * static Parser that builds an empty instance and fills it with MergeFrom(CodedInputStream). In
 * each class, WriteTo and CalculateSize use the same field order and the same presence tests,
 * which keeps the computed size equal to the bytes written. Default values (0, false, null) are
 * never written, so a reader cannot tell an unset field from one holding its default.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Mango.Pvp.Messages {

  #region Messages
  /// <summary>
  /// Message with a single int32 field, Version, numbered 1. A Version of 0 cannot be told apart
  /// from an absent field once serialised.
  /// </summary>
  public sealed class InitRequest : pb::IMessage<InitRequest> {
    private static readonly pb::MessageParser<InitRequest> _parser = new pb::MessageParser<InitRequest>(() => new InitRequest());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<InitRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Entry 0 of PvpMessagesReflection.Descriptor's message types. InitResponse uses 1, and
      // OpponentInfoRequest and OpponentInfoResponse use 2 and 3, so each index has to follow that
      // list's order.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitRequest(InitRequest other) : this() {
      // Version is a plain int, so copying the value is enough and Clone yields a fully separate
      // instance.
      version_ = other.version_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitRequest Clone() {
      return new InitRequest(this);
    }

    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 1;
    private int version_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as InitRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(InitRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version != other.Version) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // For Version 3 the hash is 1 ^ 3 = 2. A Version of 0 leaves it at 1, the same as an empty
      // message, which matches Equals.
      if (Version != 0) hash ^= Version.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Version != 0) {
        // Tag 8 is field 1 with wire type 0 (varint). A Version of 150 is written as the tag byte
        // and then two varint bytes, and CalculateSize reports 1 + 2 = 3 for it.
        output.WriteRawTag(8);
        output.WriteInt32(Version);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Version != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(InitRequest other) {
      if (other == null) {
        return;
      }
      if (other.Version != 0) {
        // Only a non-zero Version overwrites, so merging a default-valued request leaves this one
        // unchanged.
        Version = other.Version;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag returns 0 at the end of input. An unknown tag's data is
      // skipped and dropped, so it is lost if the message is written again, and a repeated field 1
      // keeps the last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Version = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Response with ten fields: submessages at numbers 1 to 7, 9 and 10, and the UpdateNeeded flag
  /// at 8. Each submessage field starts null and stays null until it is set, merged or read.
  /// </summary>
  public sealed class InitResponse : pb::IMessage<InitResponse> {
    private static readonly pb::MessageParser<InitResponse> _parser = new pb::MessageParser<InitResponse>(() => new InitResponse());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<InitResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitResponse(InitResponse other) : this() {
      // Submessages are copied through their own Clone, so the copy does not share them by
      // reference, and a null one stays null. UpdateNeeded is copied as a value.
      Chests = other.chests_ != null ? other.Chests.Clone() : null;
      Gear = other.gear_ != null ? other.Gear.Clone() : null;
      Shop = other.shop_ != null ? other.Shop.Clone() : null;
      MatchRejoin = other.matchRejoin_ != null ? other.MatchRejoin.Clone() : null;
      Unlocks = other.unlocks_ != null ? other.Unlocks.Clone() : null;
      League = other.league_ != null ? other.League.Clone() : null;
      PowerplayUpdate = other.powerplayUpdate_ != null ? other.PowerplayUpdate.Clone() : null;
      updateNeeded_ = other.updateNeeded_;
      Collection = other.collection_ != null ? other.Collection.Clone() : null;
      OfferPacks = other.offerPacks_ != null ? other.OfferPacks.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitResponse Clone() {
      return new InitResponse(this);
    }

    /// <summary>Field number for the "chests" field.</summary>
    public const int ChestsFieldNumber = 1;
    private ChestsResponse chests_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChestsResponse Chests {
      get { return chests_; }
      set {
        chests_ = value;
      }
    }

    /// <summary>Field number for the "gear" field.</summary>
    public const int GearFieldNumber = 2;
    private GearResponse gear_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GearResponse Gear {
      get { return gear_; }
      set {
        gear_ = value;
      }
    }

    /// <summary>Field number for the "shop" field.</summary>
    public const int ShopFieldNumber = 3;
    private ShopResponse shop_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShopResponse Shop {
      get { return shop_; }
      set {
        shop_ = value;
      }
    }

    /// <summary>
    /// Field number 4. It appears as tag 34 in WriteTo and MergeFrom.
    /// </summary>
    public const int MatchRejoinFieldNumber = 4;
    private MatchRejoin matchRejoin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchRejoin MatchRejoin {
      get { return matchRejoin_; }
      set {
        matchRejoin_ = value;
      }
    }

    public const int UnlocksFieldNumber = 5;
    private UnlocksUpdate unlocks_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnlocksUpdate Unlocks {
      get { return unlocks_; }
      set {
        unlocks_ = value;
      }
    }

    public const int LeagueFieldNumber = 6;
    private LeagueUpdate league_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeagueUpdate League {
      get { return league_; }
      set {
        league_ = value;
      }
    }

    public const int PowerplayUpdateFieldNumber = 7;
    private PowerplayUpdate powerplayUpdate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PowerplayUpdate PowerplayUpdate {
      get { return powerplayUpdate_; }
      set {
        powerplayUpdate_ = value;
      }
    }

    public const int UpdateNeededFieldNumber = 8;
    /// <summary>
    /// Defaults to false, which is also what a reader gets when the field is absent from the input.
    /// </summary>
    private bool updateNeeded_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UpdateNeeded {
      get { return updateNeeded_; }
      set {
        updateNeeded_ = value;
      }
    }

    public const int CollectionFieldNumber = 9;
    private CollectionResponse collection_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CollectionResponse Collection {
      get { return collection_; }
      set {
        collection_ = value;
      }
    }

    public const int OfferPacksFieldNumber = 10;
    private OfferPacksUpdate offerPacks_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OfferPacksUpdate OfferPacks {
      get { return offerPacks_; }
      set {
        offerPacks_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as InitResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(InitResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares fields in number order with object.Equals, which counts two nulls as equal and
      // otherwise uses the submessage's Equals. It returns false at the first difference.
      if (!object.Equals(Chests, other.Chests)) return false;
      if (!object.Equals(Gear, other.Gear)) return false;
      if (!object.Equals(Shop, other.Shop)) return false;
      if (!object.Equals(MatchRejoin, other.MatchRejoin)) return false;
      if (!object.Equals(Unlocks, other.Unlocks)) return false;
      if (!object.Equals(League, other.League)) return false;
      if (!object.Equals(PowerplayUpdate, other.PowerplayUpdate)) return false;
      if (UpdateNeeded != other.UpdateNeeded) return false;
      if (!object.Equals(Collection, other.Collection)) return false;
      if (!object.Equals(OfferPacks, other.OfferPacks)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Null submessages and a false flag leave the XOR unchanged, so an empty response hashes to
      // 1. The flag alone set to true gives 1 ^ true.GetHashCode(), which is 1 ^ 1 = 0.
      if (chests_ != null) hash ^= Chests.GetHashCode();
      if (gear_ != null) hash ^= Gear.GetHashCode();
      if (shop_ != null) hash ^= Shop.GetHashCode();
      if (matchRejoin_ != null) hash ^= MatchRejoin.GetHashCode();
      if (unlocks_ != null) hash ^= Unlocks.GetHashCode();
      if (league_ != null) hash ^= League.GetHashCode();
      if (powerplayUpdate_ != null) hash ^= PowerplayUpdate.GetHashCode();
      if (UpdateNeeded != false) hash ^= UpdateNeeded.GetHashCode();
      if (collection_ != null) hash ^= Collection.GetHashCode();
      if (offerPacks_ != null) hash ^= OfferPacks.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number times 8 plus the wire type. Tags 10 through 58 in steps of 8
      // are fields 1 to 7 as length-prefixed messages (type 2), 64 is field 8 as a varint, and 74
      // and 82 are fields 9 and 10 as messages.
      if (chests_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Chests);
      }
      if (gear_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Gear);
      }
      if (shop_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Shop);
      }
      if (matchRejoin_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(MatchRejoin);
      }
      if (unlocks_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Unlocks);
      }
      if (league_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(League);
      }
      if (powerplayUpdate_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(PowerplayUpdate);
      }
      if (UpdateNeeded != false) {
        // UpdateNeeded is written only when true, so false and absent look the same to the reader.
        output.WriteRawTag(64);
        output.WriteBool(UpdateNeeded);
      }
      if (collection_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Collection);
      }
      if (offerPacks_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(OfferPacks);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (chests_ != null) {
        // Each submessage costs a tag byte plus ComputeMessageSize, which already includes the
        // length prefix. A Shop body of 200 bytes adds 1 + 2 + 200 = 203, because a length of 200
        // needs a two-byte varint.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Chests);
      }
      if (gear_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Gear);
      }
      if (shop_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Shop);
      }
      if (matchRejoin_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MatchRejoin);
      }
      if (unlocks_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Unlocks);
      }
      if (league_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(League);
      }
      if (powerplayUpdate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PowerplayUpdate);
      }
      if (UpdateNeeded != false) {
        // A true bool costs one tag byte plus one varint byte holding 1, hence the fixed 1 + 1
        // with no size call.
        size += 1 + 1;
      }
      if (collection_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Collection);
      }
      if (offerPacks_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OfferPacks);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(InitResponse other) {
      if (other == null) {
        return;
      }
      // A submessage present in other is merged into the existing one, and an empty instance is
      // created first when this side is null. Fields set only here are kept, and no instance is
      // shared with other.
      if (other.chests_ != null) {
        if (chests_ == null) {
          chests_ = new ChestsResponse();
        }
        Chests.MergeFrom(other.Chests);
      }
      if (other.gear_ != null) {
        if (gear_ == null) {
          gear_ = new GearResponse();
        }
        Gear.MergeFrom(other.Gear);
      }
      if (other.shop_ != null) {
        if (shop_ == null) {
          shop_ = new ShopResponse();
        }
        Shop.MergeFrom(other.Shop);
      }
      if (other.matchRejoin_ != null) {
        if (matchRejoin_ == null) {
          matchRejoin_ = new MatchRejoin();
        }
        MatchRejoin.MergeFrom(other.MatchRejoin);
      }
      if (other.unlocks_ != null) {
        if (unlocks_ == null) {
          unlocks_ = new UnlocksUpdate();
        }
        Unlocks.MergeFrom(other.Unlocks);
      }
      if (other.league_ != null) {
        if (league_ == null) {
          league_ = new LeagueUpdate();
        }
        League.MergeFrom(other.League);
      }
      if (other.powerplayUpdate_ != null) {
        if (powerplayUpdate_ == null) {
          powerplayUpdate_ = new PowerplayUpdate();
        }
        PowerplayUpdate.MergeFrom(other.PowerplayUpdate);
      }
      // A false flag in other never clears a true one here; only true is carried over.
      if (other.UpdateNeeded != false) {
        UpdateNeeded = other.UpdateNeeded;
      }
      if (other.collection_ != null) {
        if (collection_ == null) {
          collection_ = new CollectionResponse();
        }
        Collection.MergeFrom(other.Collection);
      }
      if (other.offerPacks_ != null) {
        if (offerPacks_ == null) {
          offerPacks_ = new OfferPacksUpdate();
        }
        OfferPacks.MergeFrom(other.OfferPacks);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // A tag must match a case exactly, so a known field number sent with a different wire type
      // falls to default and is skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (chests_ == null) {
              chests_ = new ChestsResponse();
            }
            // Repeated occurrences of a submessage field are read into the same instance, merging
            // into what was already read or set rather than replacing it.
            input.ReadMessage(chests_);
            break;
          }
          case 18: {
            if (gear_ == null) {
              gear_ = new GearResponse();
            }
            input.ReadMessage(gear_);
            break;
          }
          case 26: {
            if (shop_ == null) {
              shop_ = new ShopResponse();
            }
            input.ReadMessage(shop_);
            break;
          }
          case 34: {
            if (matchRejoin_ == null) {
              matchRejoin_ = new MatchRejoin();
            }
            input.ReadMessage(matchRejoin_);
            break;
          }
          case 42: {
            if (unlocks_ == null) {
              unlocks_ = new UnlocksUpdate();
            }
            input.ReadMessage(unlocks_);
            break;
          }
          case 50: {
            if (league_ == null) {
              league_ = new LeagueUpdate();
            }
            input.ReadMessage(league_);
            break;
          }
          case 58: {
            if (powerplayUpdate_ == null) {
              powerplayUpdate_ = new PowerplayUpdate();
            }
            input.ReadMessage(powerplayUpdate_);
            break;
          }
          case 64: {
            // A later occurrence of field 8 overwrites the earlier one, unlike the submessage
            // fields, which merge.
            UpdateNeeded = input.ReadBool();
            break;
          }
          case 74: {
            if (collection_ == null) {
              collection_ = new CollectionResponse();
            }
            input.ReadMessage(collection_);
            break;
          }
          case 82: {
            if (offerPacks_ == null) {
              offerPacks_ = new OfferPacksUpdate();
            }
            input.ReadMessage(offerPacks_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
