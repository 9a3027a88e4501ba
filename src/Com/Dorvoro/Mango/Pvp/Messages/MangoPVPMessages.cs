/*
 * Defines three protobuf message types: a player profile reply, an empty shop request, and a shop
 * reply carrying deal lists and chest lists. Each type writes itself with WriteTo and sizes its
 * encoding with CalculateSize. Each rebuilds itself from bytes through
 * MergeFrom(CodedInputStream), which its static Parser drives. Fields holding a default value
 * (zero, empty string, null message, empty list) are neither written nor allowed to overwrite
 * existing values during a merge. CalculateSize and WriteTo test the same conditions field by
 * field, and a nested message's length prefix comes from CalculateSize, so the two must stay in
 * step.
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
  /// Holds one player's profile values as proto3 scalars plus an optional nested Fish; every scalar
  /// defaults to 0 or an empty string, and only the Fish can be null.
  /// </summary>
  public sealed class PlayerProfileResponse : pb::IMessage<PlayerProfileResponse> {
    /// <summary>
    /// Shared parser factory: Parser.ParseFrom creates a fresh instance with the parameterless
    /// constructor, then fills it by calling MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<PlayerProfileResponse> _parser = new pb::MessageParser<PlayerProfileResponse>(() => new PlayerProfileResponse());

    public static pb::MessageParser<PlayerProfileResponse> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by position in
      // PvpMessagesReflection.Descriptor.MessageTypes, so the index is tied to that list's order;
      // ToString's JSON output relies on it.
      get { return PvpMessagesReflection.Descriptor.MessageTypes[51]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerProfileResponse() {
    }

    /// <summary>
    /// Copies every field; strings and numbers are assigned directly, while BestFish is cloned so
    /// that later merges into the copy's Fish leave the original's Fish unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerProfileResponse(PlayerProfileResponse other) : this() {
      playerName_ = other.playerName_;
      facebookId_ = other.facebookId_;
      coins_ = other.coins_;
      trophies_ = other.trophies_;
      totalEarnedCoins_ = other.totalEarnedCoins_;
      gamesWon_ = other.gamesWon_;
      gamesWon30_ = other.gamesWon30_;
      winStreak_ = other.winStreak_;
      bestFisheryID_ = other.bestFisheryID_;
      BestFish = other.bestFish_ != null ? other.BestFish.Clone() : null;
      duelsPlayed_ = other.duelsPlayed_;
    }

    /// <summary>
    /// Returns a copy through the copy constructor, so the copy goes exactly as deep as that
    /// constructor does.
    /// </summary>
    public PlayerProfileResponse Clone() {
      return new PlayerProfileResponse(this);
    }

    /// <summary>Field number for the "player_name" field.</summary>
    public const int PlayerNameFieldNumber = 1;
    private string playerName_ = "";
    public string PlayerName {
      get { return playerName_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which guarantees the Length checks
        // in WriteTo, CalculateSize, GetHashCode and MergeFrom never see a null string.
        playerName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "facebook_id" field.</summary>
    public const int FacebookIdFieldNumber = 2;
    private string facebookId_ = "";
    public string FacebookId {
      get { return facebookId_; }
      set {
        facebookId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "coins" field.</summary>
    public const int CoinsFieldNumber = 3;
    private int coins_;
    public int Coins {
      get { return coins_; }
      set {
        coins_ = value;
      }
    }

    /// <summary>Field number for the "trophies" field.</summary>
    public const int TrophiesFieldNumber = 4;
    /// <summary>
    /// Encoded as a fixed 64-bit value (wire type 1), so when non-zero it always costs 8 bytes plus
    /// the tag.
    /// </summary>
    private double trophies_;
    public double Trophies {
      get { return trophies_; }
      set {
        trophies_ = value;
      }
    }

    /// <summary>Field number for the "total_earned_coins" field.</summary>
    public const int TotalEarnedCoinsFieldNumber = 5;
    private int totalEarnedCoins_;
    public int TotalEarnedCoins {
      get { return totalEarnedCoins_; }
      set {
        totalEarnedCoins_ = value;
      }
    }

    /// <summary>Field number for the "games_won" field.</summary>
    public const int GamesWonFieldNumber = 6;
    private int gamesWon_;
    public int GamesWon {
      get { return gamesWon_; }
      set {
        gamesWon_ = value;
      }
    }

    /// <summary>Field number for the "games_won30" field.</summary>
    public const int GamesWon30FieldNumber = 7;
    private int gamesWon30_;
    public int GamesWon30 {
      get { return gamesWon30_; }
      set {
        gamesWon30_ = value;
      }
    }

    /// <summary>Field number for the "win_streak" field.</summary>
    public const int WinStreakFieldNumber = 8;
    private int winStreak_;
    public int WinStreak {
      get { return winStreak_; }
      set {
        winStreak_ = value;
      }
    }

    /// <summary>Field number for the "best_fishery_id" field.</summary>
    public const int BestFisheryIDFieldNumber = 9;
    private int bestFisheryID_;
    public int BestFisheryID {
      get { return bestFisheryID_; }
      set {
        bestFisheryID_ = value;
      }
    }

    /// <summary>Field number for the "best_fish" field.</summary>
    public const int BestFishFieldNumber = 10;
    /// <summary>
    /// The only field that can be null; null means absent, and WriteTo, CalculateSize and
    /// GetHashCode all skip it in that case.
    /// </summary>
    private Fish bestFish_;
    public Fish BestFish {
      get { return bestFish_; }
      set {
        bestFish_ = value;
      }
    }

    /// <summary>Field number for the "duels_played" field.</summary>
    public const int DuelsPlayedFieldNumber = 13;
    /// <summary>
    /// Field number 13 gives tag 104 ((13 &lt;&lt; 3) | 0), which still fits in one byte, so
    /// CalculateSize counts a single tag byte for it.
    /// </summary>
    private int duelsPlayed_;
    public int DuelsPlayed {
      get { return duelsPlayed_; }
      set {
        duelsPlayed_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Routes to the typed overload; an argument of any other type becomes null through the as
      // cast and yields false.
      return Equals(other as PlayerProfileResponse);
    }

    /// <summary>
    /// Compares field by field after the null and same-instance shortcuts. Trophies uses double
    /// inequality, so two distinct messages both holding NaN compare unequal. BestFish goes through
    /// object.Equals, which treats two nulls as equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PlayerProfileResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PlayerName != other.PlayerName) return false;
      if (FacebookId != other.FacebookId) return false;
      if (Coins != other.Coins) return false;
      if (Trophies != other.Trophies) return false;
      if (TotalEarnedCoins != other.TotalEarnedCoins) return false;
      if (GamesWon != other.GamesWon) return false;
      if (GamesWon30 != other.GamesWon30) return false;
      if (WinStreak != other.WinStreak) return false;
      if (BestFisheryID != other.BestFisheryID) return false;
      if (!object.Equals(BestFish, other.BestFish)) return false;
      if (DuelsPlayed != other.DuelsPlayed) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so default fields contribute
      // nothing and an all-default message hashes to 1, consistent with Equals treating such
      // messages as equal.
      int hash = 1;
      if (PlayerName.Length != 0) hash ^= PlayerName.GetHashCode();
      if (FacebookId.Length != 0) hash ^= FacebookId.GetHashCode();
      if (Coins != 0) hash ^= Coins.GetHashCode();
      if (Trophies != 0D) hash ^= Trophies.GetHashCode();
      if (TotalEarnedCoins != 0) hash ^= TotalEarnedCoins.GetHashCode();
      if (GamesWon != 0) hash ^= GamesWon.GetHashCode();
      if (GamesWon30 != 0) hash ^= GamesWon30.GetHashCode();
      if (WinStreak != 0) hash ^= WinStreak.GetHashCode();
      if (BestFisheryID != 0) hash ^= BestFisheryID.GetHashCode();
      if (bestFish_ != null) hash ^= BestFish.GetHashCode();
      if (DuelsPlayed != 0) hash ^= DuelsPlayed.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Formats the message as JSON through its descriptor; fields holding default values are left
      // out of that text.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in field-number order, each as a precomputed tag byte followed by the value. A
    /// tag is the field number shifted left by three plus the wire type: PlayerName is (1 &lt;&lt;
    /// 3) | 2 = 10, and Coins is (3 &lt;&lt; 3) | 0 = 24.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PlayerName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(PlayerName);
      }
      if (FacebookId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(FacebookId);
      }
      if (Coins != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Coins);
      }
      // The 0D test also matches -0.0, so a negative zero is not written and reads back as 0; NaN
      // is not equal to 0, so it is written.
      if (Trophies != 0D) {
        output.WriteRawTag(33);
        output.WriteDouble(Trophies);
      }
      if (TotalEarnedCoins != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TotalEarnedCoins);
      }
      if (GamesWon != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(GamesWon);
      }
      if (GamesWon30 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(GamesWon30);
      }
      if (WinStreak != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(WinStreak);
      }
      if (BestFisheryID != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(BestFisheryID);
      }
      // Tag 82 is field 10 with wire type 2; WriteMessage emits a length prefix taken from the
      // Fish's own CalculateSize, then the Fish's bytes.
      if (bestFish_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(BestFish);
      }
      if (DuelsPlayed != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(DuelsPlayed);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Adds 1 for each tag because every field number here is at most 13, so each tag is below
      // 128 and takes one varint byte. Example: Coins = 300 adds 1 + 2 = 3, since 300 needs two
      // varint bytes, while a negative int32 value costs 10 bytes.
      int size = 0;
      if (PlayerName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerName);
      }
      if (FacebookId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FacebookId);
      }
      if (Coins != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Coins);
      }
      if (Trophies != 0D) {
        // Doubles are fixed width: one tag byte plus 8 value bytes, whatever the value.
        size += 1 + 8;
      }
      if (TotalEarnedCoins != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalEarnedCoins);
      }
      if (GamesWon != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GamesWon);
      }
      if (GamesWon30 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GamesWon30);
      }
      if (WinStreak != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WinStreak);
      }
      if (BestFisheryID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BestFisheryID);
      }
      if (bestFish_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BestFish);
      }
      if (DuelsPlayed != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DuelsPlayed);
      }
      return size;
    }

    /// <summary>
    /// Overwrites only with non-default values from other, so zeros never clear existing data.
    /// Example: this.Coins = 5 merged with other.Coins = 0 keeps 5, while other.Coins = 7 gives 7.
    /// A null other changes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PlayerProfileResponse other) {
      if (other == null) {
        return;
      }
      if (other.PlayerName.Length != 0) {
        PlayerName = other.PlayerName;
      }
      if (other.FacebookId.Length != 0) {
        FacebookId = other.FacebookId;
      }
      if (other.Coins != 0) {
        Coins = other.Coins;
      }
      if (other.Trophies != 0D) {
        Trophies = other.Trophies;
      }
      if (other.TotalEarnedCoins != 0) {
        TotalEarnedCoins = other.TotalEarnedCoins;
      }
      if (other.GamesWon != 0) {
        GamesWon = other.GamesWon;
      }
      if (other.GamesWon30 != 0) {
        GamesWon30 = other.GamesWon30;
      }
      if (other.WinStreak != 0) {
        WinStreak = other.WinStreak;
      }
      if (other.BestFisheryID != 0) {
        BestFisheryID = other.BestFisheryID;
      }
      if (other.bestFish_ != null) {
        // Merges into the existing Fish instead of replacing it, first creating an empty one if
        // needed, so fields set on this Fish but unset in other's Fish survive.
        if (bestFish_ == null) {
          bestFish_ = new global::Com.Dorvoro.Mango.Pvp.Messages.Fish();
        }
        BestFish.MergeFrom(other.BestFish);
      }
      if (other.DuelsPlayed != 0) {
        DuelsPlayed = other.DuelsPlayed;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Each case matches the whole
      // tag including its wire type, so a known field arriving with a different wire type falls to
      // default and is skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised fields are skipped, and since the class keeps no store for them they
            // are lost on re-serialization.
            input.SkipLastField();
            break;
          case 10: {
            // When a scalar field appears more than once in the input, the last value read wins.
            PlayerName = input.ReadString();
            break;
          }
          case 18: {
            FacebookId = input.ReadString();
            break;
          }
          case 24: {
            Coins = input.ReadInt32();
            break;
          }
          case 33: {
            Trophies = input.ReadDouble();
            break;
          }
          case 40: {
            TotalEarnedCoins = input.ReadInt32();
            break;
          }
          case 48: {
            GamesWon = input.ReadInt32();
            break;
          }
          case 56: {
            GamesWon30 = input.ReadInt32();
            break;
          }
          case 64: {
            WinStreak = input.ReadInt32();
            break;
          }
          case 72: {
            BestFisheryID = input.ReadInt32();
            break;
          }
          case 82: {
            // Repeated occurrences of field 10 merge into the same Fish rather than replacing it,
            // matching the behaviour of MergeFrom(PlayerProfileResponse).
            if (bestFish_ == null) {
              bestFish_ = new global::Com.Dorvoro.Mango.Pvp.Messages.Fish();
            }
            input.ReadMessage(bestFish_);
            break;
          }
          case 104: {
            DuelsPlayed = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries no fields: every instance equals every other, hashes to 1, encodes to zero bytes and
  /// reads any input by skipping all of it.
  /// </summary>
  public sealed class ShopRequest : pb::IMessage<ShopRequest> {
    private static readonly pb::MessageParser<ShopRequest> _parser = new pb::MessageParser<ShopRequest>(() => new ShopRequest());

    public static pb::MessageParser<ShopRequest> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return PvpMessagesReflection.Descriptor.MessageTypes[52]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShopRequest() {
    }

    /// <summary>
    /// With no fields, the copy constructor has nothing to copy and just runs the default
    /// constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShopRequest(ShopRequest other) : this() {
    }

    public ShopRequest Clone() {
      return new ShopRequest(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShopRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShopRequest other) {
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
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShopRequest other) {
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Every tag lands here because the message declares no fields.
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// Holds two int lists, a float countdown and two lists of Chest messages. The list fields are
  /// readonly and exposed only through getters, so callers change the lists' contents and never
  /// replace the lists.
  /// </summary>
  public sealed class ShopResponse : pb::IMessage<ShopResponse> {
    private static readonly pb::MessageParser<ShopResponse> _parser = new pb::MessageParser<ShopResponse>(() => new ShopResponse());

    public static pb::MessageParser<ShopResponse> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return PvpMessagesReflection.Descriptor.MessageTypes[53]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShopResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShopResponse(ShopResponse other) : this() {
      // Clone gives the copy its own RepeatedField instances, so adding to or removing from a
      // copy's list leaves this message's lists untouched.
      deals_ = other.deals_.Clone();
      secondsToDealsEnd_ = other.secondsToDealsEnd_;
      howManyCardsLeft_ = other.howManyCardsLeft_.Clone();
      shopChests_ = other.shopChests_.Clone();
      powerplayChests_ = other.powerplayChests_.Clone();
    }

    public ShopResponse Clone() {
      return new ShopResponse(this);
    }

    /// <summary>Field number for the "deals" field.</summary>
    public const int DealsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2, so the codec writes Deals packed: one tag, one
    /// byte-length prefix, then the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_deals_codec
        = pb::FieldCodec.ForInt32(10);
    private readonly pbc::RepeatedField<int> deals_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> Deals {
      get { return deals_; }
    }

    /// <summary>Field number for the "seconds_to_deals_end" field.</summary>
    public const int SecondsToDealsEndFieldNumber = 2;
    /// <summary>
    /// Encoded as a fixed 32-bit float under tag 21 (field 2, wire type 5), costing 1 + 4 bytes
    /// when non-zero.
    /// </summary>
    private float secondsToDealsEnd_;
    public float SecondsToDealsEnd {
      get { return secondsToDealsEnd_; }
      set {
        secondsToDealsEnd_ = value;
      }
    }

    /// <summary>Field number for the "how_many_cards_left" field.</summary>
    public const int HowManyCardsLeftFieldNumber = 3;
    /// <summary>
    /// Uses the same packed scheme as Deals, with tag 26 for field 3.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_howManyCardsLeft_codec
        = pb::FieldCodec.ForInt32(26);
    private readonly pbc::RepeatedField<int> howManyCardsLeft_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> HowManyCardsLeft {
      get { return howManyCardsLeft_; }
    }

    /// <summary>Field number for the "shop_chests" field.</summary>
    public const int ShopChestsFieldNumber = 4;
    /// <summary>
    /// Message lists are never packed: each Chest is written as its own tag 34 entry with its own
    /// length prefix.
    /// </summary>
    private static readonly pb::FieldCodec<global::Com.Dorvoro.Mango.Pvp.Messages.Chest> _repeated_shopChests_codec
        = pb::FieldCodec.ForMessage(34, global::Com.Dorvoro.Mango.Pvp.Messages.Chest.Parser);
    private readonly pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.Chest> shopChests_ = new pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.Chest>();
    public pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.Chest> ShopChests {
      get { return shopChests_; }
    }

    /// <summary>Field number for the "powerplay_chests" field.</summary>
    public const int PowerplayChestsFieldNumber = 5;
    private static readonly pb::FieldCodec<global::Com.Dorvoro.Mango.Pvp.Messages.Chest> _repeated_powerplayChests_codec
        = pb::FieldCodec.ForMessage(42, global::Com.Dorvoro.Mango.Pvp.Messages.Chest.Parser);
    private readonly pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.Chest> powerplayChests_ = new pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.Chest>();
    public pbc::RepeatedField<global::Com.Dorvoro.Mango.Pvp.Messages.Chest> PowerplayChests {
      get { return powerplayChests_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShopResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShopResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField.Equals compares count and elements in order, so the same values in a
      // different order make two messages unequal.
      if(!deals_.Equals(other.deals_)) return false;
      if (SecondsToDealsEnd != other.SecondsToDealsEnd) return false;
      if(!howManyCardsLeft_.Equals(other.howManyCardsLeft_)) return false;
      if(!shopChests_.Equals(other.shopChests_)) return false;
      if(!powerplayChests_.Equals(other.powerplayChests_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // List hashes are XORed in even when the lists are empty, unlike the float, which is
      // included only when non-zero.
      hash ^= deals_.GetHashCode();
      if (SecondsToDealsEnd != 0F) hash ^= SecondsToDealsEnd.GetHashCode();
      hash ^= howManyCardsLeft_.GetHashCode();
      hash ^= shopChests_.GetHashCode();
      hash ^= powerplayChests_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so an empty Deals list and an absent one encode identically.
      deals_.WriteTo(output, _repeated_deals_codec);
      if (SecondsToDealsEnd != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(SecondsToDealsEnd);
      }
      howManyCardsLeft_.WriteTo(output, _repeated_howManyCardsLeft_codec);
      shopChests_.WriteTo(output, _repeated_shopChests_codec);
      powerplayChests_.WriteTo(output, _repeated_powerplayChests_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each list sizes itself through its codec, which covers the packed length prefix for the
      // int lists and one tag plus a length prefix per Chest.
      size += deals_.CalculateSize(_repeated_deals_codec);
      if (SecondsToDealsEnd != 0F) {
        size += 1 + 4;
      }
      size += howManyCardsLeft_.CalculateSize(_repeated_howManyCardsLeft_codec);
      size += shopChests_.CalculateSize(_repeated_shopChests_codec);
      size += powerplayChests_.CalculateSize(_repeated_powerplayChests_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShopResponse other) {
      if (other == null) {
        return;
      }
      // Lists are appended, not replaced. Example: Deals [1, 2] merged with other.Deals [3] gives
      // [1, 2, 3]; merging the same message again would add a second 3.
      deals_.Add(other.deals_);
      if (other.SecondsToDealsEnd != 0F) {
        SecondsToDealsEnd = other.SecondsToDealsEnd;
      }
      howManyCardsLeft_.Add(other.howManyCardsLeft_);
      shopChests_.Add(other.shopChests_);
      powerplayChests_.Add(other.powerplayChests_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Accepts both encodings of field 1: tag 10 for a packed block and tag 8 for a single
          // unpacked varint. AddEntriesFrom handles either form and appends to the list.
          case 10:
          case 8: {
            deals_.AddEntriesFrom(input, _repeated_deals_codec);
            break;
          }
          case 21: {
            SecondsToDealsEnd = input.ReadFloat();
            break;
          }
          // Field 3 accepts the same pair of encodings: 26 for packed and 24 for unpacked.
          case 26:
          case 24: {
            howManyCardsLeft_.AddEntriesFrom(input, _repeated_howManyCardsLeft_codec);
            break;
          }
          // Each tag 34 entry parses one Chest through Chest.Parser and appends it, so chests keep
          // their input order.
          case 34: {
            shopChests_.AddEntriesFrom(input, _repeated_shopChests_codec);
            break;
          }
          case 42: {
            powerplayChests_.AddEntriesFrom(input, _repeated_powerplayChests_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
