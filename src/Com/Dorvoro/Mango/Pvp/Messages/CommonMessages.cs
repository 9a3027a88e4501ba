/*
 * Two small request messages carry integer fields to and from the Protocol Buffers wire format:
 * one holds a gear id and a price, the other a single pack id. Each instance is written through
 * WriteTo, sized in advance by CalculateSize, and read back through MergeFrom(CodedInputStream),
 * which the static Parser calls on a new empty instance. A field left at zero is treated as unset.
 * It is not written, it adds nothing to the hash, and merging another message never copies it
 * over, so zero and absent cannot be told apart.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Mango.Pvp.Messages {

  /// <summary>
  /// Message defintion for daily message
  /// </summary>
  public sealed class BuyDailyDealMessage : pb::IMessage<BuyDailyDealMessage> {
    /// <summary>
    /// Parser builds a new empty instance through this factory and then fills it from the input, so
    /// one parse never shares state with another.
    /// </summary>
    private static readonly pb::MessageParser<BuyDailyDealMessage> _parser = new pb::MessageParser<BuyDailyDealMessage>(() => new BuyDailyDealMessage());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuyDailyDealMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuyDailyDealMessage(BuyDailyDealMessage other) : this() {
      // Both fields are plain ints, so copying them one by one gives a fully independent copy, and
      // Clone depends on that.
      boughtGearId_ = other.boughtGearId_;
      price_ = other.price_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuyDailyDealMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 55 selects this type's entry in the reflection descriptor's message list, so it must
      // stay in step with that list's order or JSON formatting and reflection would describe the
      // wrong message.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[55]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuyDailyDealMessage Clone() {
      return new BuyDailyDealMessage(this);
    }

    /// <summary>Field number for the "boughtGearId" field.</summary>
    public const int BoughtGearIdFieldNumber = 1;
    private int boughtGearId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BoughtGearId {
      get { return boughtGearId_; }
      set {
        boughtGearId_ = value;
      }
    }

    /// <summary>Field number for the "price" field.</summary>
    public const int PriceFieldNumber = 2;
    private int price_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BuyDailyDealMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BuyDailyDealMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equality is by value, so two separate instances with the same BoughtGearId and Price
      // compare equal.
      if (BoughtGearId != other.BoughtGearId) return false;
      if (Price != other.Price) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in each non-zero field, and Int32.GetHashCode is the value
      // itself, so an empty message hashes to 1. Equal fields cancel: BoughtGearId 5 and Price 5
      // give 1 ^ 5 ^ 5 = 1, which is a legal collision.
      int hash = 1;
      if (BoughtGearId != 0) hash ^= BoughtGearId.GetHashCode();
      if (Price != 0) hash ^= Price.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (BoughtGearId != 0) {
        // Tag 8 is (field 1 << 3) | wire type 0, a varint.
        output.WriteRawTag(8);
        output.WriteInt32(BoughtGearId);
      }
      if (Price != 0) {
        // Tag 16 is (field 2 << 3) | wire type 0.
        output.WriteRawTag(16);
        output.WriteInt32(Price);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // This must match WriteTo byte for byte. Each set field costs one tag byte plus its varint:
      // Price 300 encodes as two varint bytes, giving 1 + 2 = 3. A negative int32 takes ten varint
      // bytes, so Price -1 adds 11.
      int size = 0;
      if (BoughtGearId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BoughtGearId);
      }
      if (Price != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Price);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BuyDailyDealMessage other) {
      if (other == null) {
        return;
      }
      // Only non-zero values are copied, so a merge can never reset a field to zero; to clear a
      // field, set its property directly.
      if (other.BoughtGearId != 0) {
        BoughtGearId = other.BoughtGearId;
      }
      if (other.Price != 0) {
        Price = other.Price;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or the current length limit, which ends the
      // loop. Unknown tags are skipped and discarded, and when a field appears twice the last
      // value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            BoughtGearId = input.ReadInt32();
            break;
          }
          case 16: {
            Price = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message defintion for buying a SCPack
  /// </summary>
  public sealed class BuySCPackMessage : pb::IMessage<BuySCPackMessage> {
    private static readonly pb::MessageParser<BuySCPackMessage> _parser = new pb::MessageParser<BuySCPackMessage>(() => new BuySCPackMessage());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuySCPackMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuySCPackMessage(BuySCPackMessage other) : this() {
      scPackId_ = other.scPackId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuySCPackMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 56 must track this message's position in the same descriptor list.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[56]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuySCPackMessage Clone() {
      return new BuySCPackMessage(this);
    }

    /// <summary>Field number for the "sc_pack_id" field.</summary>
    public const int ScPackIdFieldNumber = 1;
    private int scPackId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScPackId {
      get { return scPackId_; }
      set {
        scPackId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BuySCPackMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BuySCPackMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ScPackId != other.ScPackId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // With its single field, an instance with ScPackId 0 hashes to 1, the same as any empty
      // instance.
      if (ScPackId != 0) hash ^= ScPackId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ScPackId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScPackId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // For example, ScPackId 1 gives one tag byte plus one varint byte, so 2 bytes in total.
      if (ScPackId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScPackId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BuySCPackMessage other) {
      if (other == null) {
        return;
      }
      if (other.ScPackId != 0) {
        ScPackId = other.ScPackId;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Tag 8 is field 1 as a varint, and any other tag is skipped without being kept.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ScPackId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
