/*
 * Defines three protobuf message types: two with no fields and one request carrying a single
 * string user id. Each has a static parser built on a factory, a descriptor looked up by position
 * in MessagesReflection, value equality, size calculation and binary read and write. Together
 * these let the protobuf runtime serialise and parse the types. The field-less types write zero
 * bytes and skip every field they meet when parsing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Roommultiplayer.Messages {

  #region Messages
  public sealed class DisconnectResponse : pb::IMessage<DisconnectResponse> {
    /// <summary>
    /// The parser builds each parsed message from a fresh instance made by this factory.
    /// </summary>
    private static readonly pb::MessageParser<DisconnectResponse> _parser = new pb::MessageParser<DisconnectResponse>(() => new DisconnectResponse());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectResponse(DisconnectResponse other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DisconnectResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 45 in the descriptor's message type list; it has to match the order in which
      // MessagesReflection lists its messages.
      get { return global::Com.Dorvoro.Roommultiplayer.Messages.MessagesReflection.Descriptor.MessageTypes[45]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectResponse Clone() {
      // With no fields, a clone is just a new empty instance.
      return new DisconnectResponse(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DisconnectResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DisconnectResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // There are no fields to compare, so every non-null instance equals every other.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // A constant hash, consistent with all instances being equal.
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // An empty message serialises to zero bytes.
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DisconnectResponse other) {
      // Merging null is a no-op.
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are read past and dropped, so input with extra fields still parses.
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// Request holding one string field, number 1, for a user id.
  /// </summary>
  public sealed class DisconnectFromFacebookRequest : pb::IMessage<DisconnectFromFacebookRequest> {
    private static readonly pb::MessageParser<DisconnectFromFacebookRequest> _parser = new pb::MessageParser<DisconnectFromFacebookRequest>(() => new DisconnectFromFacebookRequest());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectFromFacebookRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectFromFacebookRequest(DisconnectFromFacebookRequest other) : this() {
      // Strings are immutable, so copying the reference gives an independent clone.
      facebookUserId_ = other.facebookUserId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DisconnectFromFacebookRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 46 in the same descriptor list.
      get { return global::Com.Dorvoro.Roommultiplayer.Messages.MessagesReflection.Descriptor.MessageTypes[46]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectFromFacebookRequest Clone() {
      return new DisconnectFromFacebookRequest(this);
    }

    /// <summary>Field number for the "facebookUserId" field.</summary>
    public const int FacebookUserIdFieldNumber = 1;
    /// <summary>
    /// The empty string is both the default and the unset state: it is neither written nor merged.
    /// </summary>
    private string facebookUserId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FacebookUserId {
      get { return facebookUserId_; }
      set {
        // Null is rejected, because CheckNotNull throws ArgumentNullException.
        facebookUserId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DisconnectFromFacebookRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DisconnectFromFacebookRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (FacebookUserId != other.FacebookUserId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An empty id leaves the hash at 1, matching a default instance.
      if (FacebookUserId.Length != 0) hash ^= FacebookUserId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (FacebookUserId.Length != 0) {
        // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(FacebookUserId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (FacebookUserId.Length != 0) {
        // One byte for the tag plus the length-prefixed UTF-8 bytes, so id "12345" costs 1 + 1 + 5
        // = 7.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FacebookUserId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DisconnectFromFacebookRequest other) {
      if (other == null) {
        return;
      }
      // An empty id in the other message keeps this message's value.
      if (other.FacebookUserId.Length != 0) {
        FacebookUserId = other.FacebookUserId;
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
          // If the field appears more than once, the last value read wins.
          case 10: {
            FacebookUserId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries no fields and behaves like DisconnectResponse, with descriptor position 47.
  /// </summary>
  public sealed class OnOpponentJoinRound : pb::IMessage<OnOpponentJoinRound> {
    private static readonly pb::MessageParser<OnOpponentJoinRound> _parser = new pb::MessageParser<OnOpponentJoinRound>(() => new OnOpponentJoinRound());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OnOpponentJoinRound() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OnOpponentJoinRound(OnOpponentJoinRound other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OnOpponentJoinRound> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Com.Dorvoro.Roommultiplayer.Messages.MessagesReflection.Descriptor.MessageTypes[47]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OnOpponentJoinRound Clone() {
      return new OnOpponentJoinRound(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OnOpponentJoinRound);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OnOpponentJoinRound other) {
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
    public void MergeFrom(OnOpponentJoinRound other) {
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
            input.SkipLastField();
            break;
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
