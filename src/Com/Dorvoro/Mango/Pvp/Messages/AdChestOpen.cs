/*
 * Protobuf message classes for a PvP protocol: three carry no fields, and FreeEntryResponse
 * carries one bool, IsActive. Each class has a shared Parser built from its parameterless
 * constructor, a Descriptor looked up by index in PvpMessagesReflection, and the usual copy,
 * equality, sizing, writing and merging members. Serializing goes through CalculateSize and
 * WriteTo. Parsing goes through MergeFrom(CodedInputStream), which reads tags until the stream
 * reports 0 and skips any field it does not know, so input with extra fields still parses.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Mango.Pvp.Messages {

  #region Messages
  /// <summary>
  /// Message with no fields: an instance serializes to zero bytes, and all non-null instances
  /// compare equal.
  /// </summary>
  public sealed class AdChestOpen : pb::IMessage<AdChestOpen> {
    /// <summary>
    /// For each parse, the parser creates a fresh instance through this factory and merges the
    /// input into it.
    /// </summary>
    private static readonly pb::MessageParser<AdChestOpen> _parser = new pb::MessageParser<AdChestOpen>(() => new AdChestOpen());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdChestOpen() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdChestOpen(AdChestOpen other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AdChestOpen> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Returns the descriptor at position 98 in the reflection file's message list, so this index
      // and that list's order have to agree.
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[98]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdChestOpen Clone() {
      // There are no fields, so the copy constructor copies nothing and a clone is just a new
      // empty instance.
      return new AdChestOpen(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AdChestOpen);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AdChestOpen other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // There is nothing to compare, so any non-null AdChestOpen equals any other.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The constant hash of 1 matches Equals treating every instance as equal.
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter.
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
    public void MergeFrom(AdChestOpen other) {
      // A null source is ignored, and otherwise there is nothing to merge.
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Every tag falls to default,
      // where SkipLastField consumes that field's payload, so unknown data is discarded rather
      // than causing a failure.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// Another message with no fields that behaves like AdChestOpen; it is bound to descriptor index
  /// 99.
  /// </summary>
  public sealed class FreeEntryRequest : pb::IMessage<FreeEntryRequest> {
    private static readonly pb::MessageParser<FreeEntryRequest> _parser = new pb::MessageParser<FreeEntryRequest>(() => new FreeEntryRequest());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FreeEntryRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FreeEntryRequest(FreeEntryRequest other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FreeEntryRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[99]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FreeEntryRequest Clone() {
      return new FreeEntryRequest(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FreeEntryRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FreeEntryRequest other) {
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
    public void MergeFrom(FreeEntryRequest other) {
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Drains the stream to its end and throws away every field it contains.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// Response carrying a single bool, IsActive, as field number 1.
  /// </summary>
  public sealed class FreeEntryResponse : pb::IMessage<FreeEntryResponse> {
    private static readonly pb::MessageParser<FreeEntryResponse> _parser = new pb::MessageParser<FreeEntryResponse>(() => new FreeEntryResponse());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FreeEntryResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FreeEntryResponse(FreeEntryResponse other) : this() {
      // Copying the one field is all a clone needs.
      isActive_ = other.isActive_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FreeEntryResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[100]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FreeEntryResponse Clone() {
      return new FreeEntryResponse(this);
    }

    /// <summary>Field number for the "isActive" field.</summary>
    public const int IsActiveFieldNumber = 1;
    private bool isActive_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsActive {
      get { return isActive_; }
      set {
        isActive_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FreeEntryResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FreeEntryResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two instances are equal only when their IsActive values match.
      if (IsActive != other.IsActive) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A false value adds nothing, so a default instance hashes to 1, the same as the messages
      // with no fields.
      if (IsActive != false) hash ^= IsActive.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Default values are not written: a false IsActive yields an empty payload, and readers get
      // false by default.
      if (IsActive != false) {
        // Tag 8 is field number 1 shifted left three bits, combined with wire type 0 (varint): (1
        // << 3) | 0 = 8.
        output.WriteRawTag(8);
        output.WriteBool(IsActive);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (IsActive != false) {
        // One byte for the tag plus one for the bool's varint, so a true value costs 2 bytes and a
        // false one costs 0.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FreeEntryResponse other) {
      if (other == null) {
        return;
      }
      // Only a true source value is copied, so merging a false IsActive never clears a true one;
      // on the wire, false cannot be told apart from unset.
      if (other.IsActive != false) {
        IsActive = other.IsActive;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // The order of the cases does not matter: tag 8 reads the bool and every other tag is
      // skipped.
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          // If field 1 appears more than once in the stream, the last value read wins.
          case 8: {
            IsActive = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with no fields, bound to descriptor index 101. Like the other empty messages, it
  /// writes nothing and equals any other non-null instance.
  /// </summary>
  public sealed class UseFreeEntry : pb::IMessage<UseFreeEntry> {
    private static readonly pb::MessageParser<UseFreeEntry> _parser = new pb::MessageParser<UseFreeEntry>(() => new UseFreeEntry());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UseFreeEntry() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UseFreeEntry(UseFreeEntry other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UseFreeEntry> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor.MessageTypes[101]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UseFreeEntry Clone() {
      return new UseFreeEntry(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UseFreeEntry);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UseFreeEntry other) {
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
    public void MergeFrom(UseFreeEntry other) {
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Consumes the whole input and keeps nothing, because the message has no fields to fill.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  #endregion
}

#endregion Designer generated code
