#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Dorvoro.Roommultiplayer.Messages {

  #region Messages reflectionHolder
  /// <summary>
  /// Static holder for the schema descriptor of this namespace's messages; it has no instance
  /// state, and its only state is the descriptor built once in the static constructor.
  /// </summary>
  public static class MessagesReflection {

    #region Descriptor
    /// <summary>
    /// Public access point for the file-level schema. The first read of this property (or of any
    /// other static member) runs the static constructor, so the decoding and type binding cost is
    /// paid on that first touch, not at program start.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached instance, so repeated reads give the same object. If the static
      // constructor threw, every read here raises TypeInitializationException instead of returning
      // null.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor and never reassigned afterwards, so after type
    /// initialization succeeds it stays fixed for the life of the application domain.
    /// </summary>
    static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor at most once, and other threads that touch the class wait
    /// until it finishes. Any exception thrown here, from bad Base64 or from a mismatch between the
    /// schema and the type map, makes the whole class unusable for the rest of the process.
    /// </summary>
    static MessagesReflection() {
      // The string pieces are joined before decoding, so where one piece ends and the next begins
      // does not matter; only the joined text must be valid Base64. Editing any piece by hand
      // would most likely corrupt the serialized schema, or make FromBase64String throw
      // FormatException during type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5NZXNzYWdlcy5wcm90bxIrY29tLnRlbnNxdWFyZWdhbWVzLnJvb21tdWx0",
            "aXBsYXllci5tZXNzYWdlcyKuAwoMTG9naW5SZXF1ZXN0EgoKAmlkGAEgASgJ",
            "EgwKBG5hbWUYAiABKAkSDgoGZ2FtZUlkGAMgASgJEhQKDGFwcFZlcnNpb25J",
            "ZBgEIAEoCRJQCgZkZXZpY2UYBSABKAsyQC5jb20udGVuc3F1YXJlZ2FtZXMu",
            "cm9vbW11bHRpcGxheWVyLm1lc3NhZ2VzLkxvZ2luUmVxdWVzdC5EZXZpY2US",
            "CgoCb3MYBiABKAkSDgoGb3NUeXBlGAcgASgJGu8BCgZEZXZpY2USEwoLZGV2",
            "aWNlTW9kZWwYASABKAkSGgoSZ3JhcGhpY3NNZW1vcnlTaXplGAIgASgFEhsK",
            "E2dyYXBoaWNzU2hhZGVyTGV2ZWwYAyABKAUSFgoOcHJvY2Vzc29yQ291bnQY",
            "BCABKAUSGgoScHJvY2Vzc29yRnJlcXVlbmN5GAUgASgFEhgKEHN5c3RlbU1l",
            "bW9yeVNpemUYBiABKAUSEwoLc2NyZWVuV2lkdGgYByABKAUSFAoMc2NyZWVu",
            "SGVpZ2h0GAggASgFEh4KFmRldmljZVVuaXF1ZUlkZW50aWZpZXIYCSABKAki",
            "nwEKDVBsYXllck1lc3NhZ2USCgoCaWQYASABKAMSDAoEbmFtZRgCIAEoCRIM",
            "CgRnb2xkGAMgASgFEg4KBmF1dGhJZBgEIAEoCRIWCg5mYWNlYm9va1VzZXJJ",
            "ZBgFIAEoCRIQCgh0cm9waGllcxgGIAEoARIUCgxoYXJkQ3VycmVuY3kYByAB",
            "KAUSFgoOY2hhbmdlTmFtZUxlZnQYCCABKAUigwEKDUxvZ2luUmVzcG9uc2US",
            "SgoGcGxheWVyGAEgASgLMjouY29tLnRlbnNxdWFyZWdhbWVzLnJvb21tdWx0",
            "aXBsYXllci5tZXNzYWdlcy5QbGF5ZXJNZXNzYWdlEhAKCG1vZGVsVXJsGAIg",
            "ASgJEhQKDHJlZ2lzdHJhdGlvbhgDIAEoCCIdCg9Kb2luUm9vbVJlcXVlc3QS",
            "CgoCaWQYASABKAUiZwoRUm9vbVBsYXllck1lc3NhZ2USCgoCaWQYASABKAMS",
            "DAoEbmFtZRgCIAEoCRIOCgZwb2ludHMYAyABKAESFgoOZmFjZWJvb2tVc2Vy",
            "SWQYBCABKAkSEAoIdHJvcGhpZXMYBSABKAEibgoQSm9pblJvb21SZXNwb25z",
            "ZRIOCgZyZXN1bHQYASABKAgSSgoGcGxheWVyGAIgASgLMjouY29tLnRlbnNx",
            "dWFyZWdhbWVzLnJvb21tdWx0aXBsYXllci5tZXNzYWdlcy5QbGF5ZXJNZXNz",
            "YWdlIhIKEExlYXZlUm9vbVJlcXVlc3QiIwoRTGVhdmVSb29tUmVzcG9uc2US",
            "DgoGcmVzdWx0GAEgASgIIg0KC1BsYXllclJlYWR5IiEKD1Jvb21JbmZvUmVx",
            "dWVzdBIOCgZyb29tSWQYASABKAUiwwEKEFJvb21JbmZvUmVzcG9uc2USDgoG",
            "cm9vbUlkGAEgASgFEhYKDmlzUm91bmRTdGFydGVkGAIgASgIEhAKCHRpbWVM",
            "ZWZ0GAMgASgFEgwKBGdvbGQYBCABKAUSTwoHcGxheWVycxgFIAMoCzI+LmNv",
            "bS50ZW5zcXVhcmVnYW1lcy5yb29tbXVsdGlwbGF5ZXIubWVzc2FnZXMuUm9v",
            "bVBsYXllck1lc3NhZ2USFgoOcm9vbUluc3RhbmNlSWQYBiABKAMiNwoRU3Rh",
            "cnRSb3VuZE1lc3NhZ2USDwoHcm91bmRJZBgBIAEoBRIRCglyb3VuZFRpbWUY",
            "AiABKAUitQEKElJvdW5kV2lubmVyTWVzc2FnZRIQCghwbGF5ZXJJZBgBIAEo",
            "AxIMCgRuYW1lGAIgASgJEg0KBXNjb3JlGAMgASgCEhAKCHBvc2l0aW9uGAQg",
            "ASgFEg4KBnJld2FyZBgFIAEoBRIQCghpc1dpbm5lchgGIAEoCBIQCgh0cm9w",
            "aGllcxgHIAEoBRITCgtyZXdhcmRJdGVtcxgIIAMoCRIVCg10cm9waGllc0Rl",
            "bHRhGAkgASgFIokBCg9FbmRSb3VuZE1lc3NhZ2USDwoHcm91bmRJZBgBIAEo",
            "BRITCgtuZXh0Um91bmRJbhgCIAEoBRJQCgd3aW5uZXJzGAMgAygLMj8uY29t",
            "LnRlbnNxdWFyZWdhbWVzLnJvb21tdWx0aXBsYXllci5tZXNzYWdlcy5Sb3Vu",
            "ZFdpbm5lck1lc3NhZ2UiJAoTU2VydmVyRXJyb3JSZXNwb25zZRINCgVlcnJv",
            "chgBIAEoCSIWChREZXZSZXNldFNvZnRDdXJyZW5jeSISChBKb2luUm91bmRS",
            "ZXF1ZXN0Im8KEUpvaW5Sb3VuZFJlc3BvbnNlEg4KBnJlc3VsdBgBIAEoCBJK",
            "CgZwbGF5ZXIYAiABKAsyOi5jb20udGVuc3F1YXJlZ2FtZXMucm9vbW11bHRp",
            "cGxheWVyLm1lc3NhZ2VzLlBsYXllck1lc3NhZ2UiDgoMTW9kZWxSZXF1ZXN0",
            "IjcKDU1vZGVsUmVzcG9uc2USDQoFbW9kZWwYASABKAkSFwoPbG9jYWxpemF0",
            "aW9uWE1MGAIgASgJIg8KDVBsYXllclJlcXVlc3QiPwobR3BnTGlua2VkQWNj",
            "b3VudEluZm9SZXF1ZXN0EhAKCGF1dGhDb2RlGAEgASgJEg4KBmdwZ3NJZBgC",
            "IAEoCSJkChlMaW5rZWRBY2NvdW50SW5mb1Jlc3BvbnNlEhAKCHNvY2lhbElk",
            "GAEgASgJEhEKCXNpZ25hdHVyZRgCIAEoCRIOCgZhdXRoSWQYAyABKAkSEgoK",
            "cGxheWVyTmFtZRgEIAEoCSJJChJBY2NvdW50TGlua1JlcXVlc3QSEAoIc29j",
            "aWFsSWQYASABKAkSEQoJc2lnbmF0dXJlGAIgASgJEg4KBmF1dGhJZBgDIAEo",
            "CSIVChNBY2NvdW50TGlua1Jlc3BvbnNlIjQKGkNvbm5lY3RXaXRoRmFjZWJv",
            "b2tSZXF1ZXN0EhYKDmZhY2Vib29rVXNlcklkGAEgASgJIh0KG0Nvbm5lY3RX",
            "aXRoRmFjZWJvb2tSZXNwb25zZSIdCglLaWNrZWRPdXQSEAoIcGxheWVySWQY",
            "ASABKAMiIQoNT3Bwb25lbnRSZWFkeRIQCghwbGF5ZXJJZBgBIAEoAyI9CgpE",
            "ZXZDb21tYW5kEg8KB2NvbW1hbmQYASABKAkSDgoGcGFyYW0xGAIgASgJEg4K",
            "BnBhcmFtMhgDIAEoCSJmCgpQbGF5ZXJSYW5rEkoKBnBsYXllchgBIAEoCzI6",
            "LmNvbS50ZW5zcXVhcmVnYW1lcy5yb29tbXVsdGlwbGF5ZXIubWVzc2FnZXMu",
            "UGxheWVyTWVzc2FnZRIMCgRyYW5rGAIgASgFIhAKDlJhbmtpbmdSZXF1ZXN0",
            "IqoBCg9SYW5raW5nUmVzcG9uc2USSwoKdG9wUGxheWVycxgBIAMoCzI3LmNv",
            "bS50ZW5zcXVhcmVnYW1lcy5yb29tbXVsdGlwbGF5ZXIubWVzc2FnZXMuUGxh",
            "eWVyUmFuaxJKCgluZWlnaGJvcnMYAiADKAsyNy5jb20udGVuc3F1YXJlZ2Ft",
            "ZXMucm9vbW11bHRpcGxheWVyLm1lc3NhZ2VzLlBsYXllclJhbmsiOQoQQXNz",
            "ZXRCdW5kbGVNb2RlbBISCgpCdW5kbGVOYW1lGAEgASgJEhEKCUFzc2V0TmFt",
            "ZRgCIAEoCSIrChVGcmllbmRzUmFua2luZ1JlcXVlc3QSEgoKZnJpZW5kc0lk",
            "cxgBIAMoCSJiChZGcmllbmRzUmFua2luZ1Jlc3BvbnNlEkgKB2ZyaWVuZHMY",
            "ASADKAsyNy5jb20udGVuc3F1YXJlZ2FtZXMucm9vbW11bHRpcGxheWVyLm1l",
            "c3NhZ2VzLlBsYXllclJhbmsicAoSRGV2Q29tbWFuZFJlc3BvbnNlEkoKBnBs",
            "YXllchgBIAEoCzI6LmNvbS50ZW5zcXVhcmVnYW1lcy5yb29tbXVsdGlwbGF5",
            "ZXIubWVzc2FnZXMuUGxheWVyTWVzc2FnZRIOCgZyZXN1bHQYAiABKAkiJAoR",
            "Q2hhbmdlTmFtZVJlcXVlc3QSDwoHbmV3TmFtZRgBIAEoCSJBChJDaGFuZ2VO",
            "YW1lUmVzcG9uc2USEwoLaXNOYW1lVmFsaWQYASABKAgSFgoOaXNOYW1lRXhp",
            "c3RpbmcYAiABKAgiBgoEUGluZyKZAQoSSW5pdFBheW1lbnRSZXF1ZXN0Eg4K",
            "Bml0ZW1JZBgBIAEoCRJBCgVzdG9yZRgCIAEoDjIyLmNvbS50ZW5zcXVhcmVn",
            "YW1lcy5yb29tbXVsdGlwbGF5ZXIubWVzc2FnZXMuU3RvcmUSEAoIY3VycmVu",
            "Y3kYAyABKAkSDQoFcHJpY2UYBCABKA0SDwoHbW9kZWxJZBgFIAEoBSJTChNJ",
            "bml0UGF5bWVudFJlc3BvbnNlEg4KBnJlc3VsdBgBIAEoCBIOCgZpdGVtSWQY",
            "AiABKAkSDAoEdHhJZBgDIAEoCRIOCgZyZWFzb24YBCABKAkiowEKFFZlcmlm",
            "eVJlY2VpcHRSZXF1ZXN0Eg4KBml0ZW1JZBgBIAEoCRJBCgVzdG9yZRgCIAEo",
            "DjIyLmNvbS50ZW5zcXVhcmVnYW1lcy5yb29tbXVsdGlwbGF5ZXIubWVzc2Fn",
            "ZXMuU3RvcmUSFQoNdHJhbnNhY3Rpb25JZBgDIAEoCRIPCgdyZWNlaXB0GAQg",
            "ASgJEhAKCGN1cnJlbmN5GAUgASgJIqUBChVWZXJpZnlSZWNlaXB0UmVzcG9u",
            "c2USDgoGaXRlbUlkGAEgASgJEg4KBnJlc3VsdBgCIAEoCBIOCgZyZWFzb24Y",
            "AyABKAkSXAoSdmVyaWZpY2F0aW9uUmVzdWx0GAQgASgOMkAuY29tLnRlbnNx",
            "dWFyZWdhbWVzLnJvb21tdWx0aXBsYXllci5tZXNzYWdlcy5SZWNlaXB0VmVy",
            "aWZpY2F0aW9uIgwKCkRpc2Nvbm5lY3QiFAoSRGlzY29ubmVjdFJlc3BvbnNl",
            "IjcKHURpc2Nvbm5lY3RGcm9tRmFjZWJvb2tSZXF1ZXN0EhYKDmZhY2Vib29r",
            "VXNlcklkGAEgASgJIhUKE09uT3Bwb25lbnRKb2luUm91bmQqPAoFU3RvcmUS",
            "DwoLR09PR0xFX1BMQVkQABITCg9BUFBMRV9BUFBfU1RPUkUQARINCglVTkRF",
            "RklORUQQAio5ChNSZWNlaXB0VmVyaWZpY2F0aW9uEg0KCUNPTVBMRVRFRBAA",
            "EhMKD0FMUkVBRFlfQ0xBSU1FRBABQgpCCE1lc3NhZ2VzYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Com.Dorvoro.Roommultiplayer.Messages.Store), typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ReceiptVerification), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.LoginRequest), global::Com.Dorvoro.Roommultiplayer.Messages.LoginRequest.Parser, new[]{ "Id", "Name", "GameId", "AppVersionId", "Device", "Os", "OsType" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.LoginRequest.Types.Device), global::Com.Dorvoro.Roommultiplayer.Messages.LoginRequest.Types.Device.Parser, new[]{ "DeviceModel", "GraphicsMemorySize", "GraphicsShaderLevel", "ProcessorCount", "ProcessorFrequency", "SystemMemorySize", "ScreenWidth", "ScreenHeight", "DeviceUniqueIdentifier" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.PlayerMessage), global::Com.Dorvoro.Roommultiplayer.Messages.PlayerMessage.Parser, new[]{ "Id", "Name", "Gold", "AuthId", "FacebookUserId", "Trophies", "HardCurrency", "ChangeNameLeft" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.LoginResponse), global::Com.Dorvoro.Roommultiplayer.Messages.LoginResponse.Parser, new[]{ "Player", "ModelUrl", "Registration" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoomRequest), global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoomRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.RoomPlayerMessage), global::Com.Dorvoro.Roommultiplayer.Messages.RoomPlayerMessage.Parser, new[]{ "Id", "Name", "Points", "FacebookUserId", "Trophies" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoomResponse), global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoomResponse.Parser, new[]{ "Result", "Player" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.LeaveRoomRequest), global::Com.Dorvoro.Roommultiplayer.Messages.LeaveRoomRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.LeaveRoomResponse), global::Com.Dorvoro.Roommultiplayer.Messages.LeaveRoomResponse.Parser, new[]{ "Result" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.PlayerReady), global::Com.Dorvoro.Roommultiplayer.Messages.PlayerReady.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoRequest), global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoRequest.Parser, new[]{ "RoomId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse), global::Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse.Parser, new[]{ "RoomId", "IsRoundStarted", "TimeLeft", "Gold", "Players", "RoomInstanceId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.StartRoundMessage), global::Com.Dorvoro.Roommultiplayer.Messages.StartRoundMessage.Parser, new[]{ "RoundId", "RoundTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.RoundWinnerMessage), global::Com.Dorvoro.Roommultiplayer.Messages.RoundWinnerMessage.Parser, new[]{ "PlayerId", "Name", "Score", "Position", "Reward", "IsWinner", "Trophies", "RewardItems", "TrophiesDelta" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.EndRoundMessage), global::Com.Dorvoro.Roommultiplayer.Messages.EndRoundMessage.Parser, new[]{ "RoundId", "NextRoundIn", "Winners" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ServerErrorResponse), global::Com.Dorvoro.Roommultiplayer.Messages.ServerErrorResponse.Parser, new[]{ "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.DevResetSoftCurrency), global::Com.Dorvoro.Roommultiplayer.Messages.DevResetSoftCurrency.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoundRequest), global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoundRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoundResponse), global::Com.Dorvoro.Roommultiplayer.Messages.JoinRoundResponse.Parser, new[]{ "Result", "Player" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ModelRequest), global::Com.Dorvoro.Roommultiplayer.Messages.ModelRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ModelResponse), global::Com.Dorvoro.Roommultiplayer.Messages.ModelResponse.Parser, new[]{ "Model", "LocalizationXML" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.PlayerRequest), global::Com.Dorvoro.Roommultiplayer.Messages.PlayerRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.GpgLinkedAccountInfoRequest), global::Com.Dorvoro.Roommultiplayer.Messages.GpgLinkedAccountInfoRequest.Parser, new[]{ "AuthCode", "GpgsId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.LinkedAccountInfoResponse), global::Com.Dorvoro.Roommultiplayer.Messages.LinkedAccountInfoResponse.Parser, new[]{ "SocialId", "Signature", "AuthId", "PlayerName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.AccountLinkRequest), global::Com.Dorvoro.Roommultiplayer.Messages.AccountLinkRequest.Parser, new[]{ "SocialId", "Signature", "AuthId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.AccountLinkResponse), global::Com.Dorvoro.Roommultiplayer.Messages.AccountLinkResponse.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ConnectWithFacebookRequest), global::Com.Dorvoro.Roommultiplayer.Messages.ConnectWithFacebookRequest.Parser, new[]{ "FacebookUserId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ConnectWithFacebookResponse), global::Com.Dorvoro.Roommultiplayer.Messages.ConnectWithFacebookResponse.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.KickedOut), global::Com.Dorvoro.Roommultiplayer.Messages.KickedOut.Parser, new[]{ "PlayerId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.OpponentReady), global::Com.Dorvoro.Roommultiplayer.Messages.OpponentReady.Parser, new[]{ "PlayerId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.DevCommand), global::Com.Dorvoro.Roommultiplayer.Messages.DevCommand.Parser, new[]{ "Command", "Param1", "Param2" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.PlayerRank), global::Com.Dorvoro.Roommultiplayer.Messages.PlayerRank.Parser, new[]{ "Player", "Rank" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.RankingRequest), global::Com.Dorvoro.Roommultiplayer.Messages.RankingRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.RankingResponse), global::Com.Dorvoro.Roommultiplayer.Messages.RankingResponse.Parser, new[]{ "TopPlayers", "Neighbors" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.AssetBundleModel), global::Com.Dorvoro.Roommultiplayer.Messages.AssetBundleModel.Parser, new[]{ "BundleName", "AssetName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.FriendsRankingRequest), global::Com.Dorvoro.Roommultiplayer.Messages.FriendsRankingRequest.Parser, new[]{ "FriendsIds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.FriendsRankingResponse), global::Com.Dorvoro.Roommultiplayer.Messages.FriendsRankingResponse.Parser, new[]{ "Friends" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.DevCommandResponse), global::Com.Dorvoro.Roommultiplayer.Messages.DevCommandResponse.Parser, new[]{ "Player", "Result" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ChangeNameRequest), global::Com.Dorvoro.Roommultiplayer.Messages.ChangeNameRequest.Parser, new[]{ "NewName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.ChangeNameResponse), global::Com.Dorvoro.Roommultiplayer.Messages.ChangeNameResponse.Parser, new[]{ "IsNameValid", "IsNameExisting" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.Ping), global::Com.Dorvoro.Roommultiplayer.Messages.Ping.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.InitPaymentRequest), global::Com.Dorvoro.Roommultiplayer.Messages.InitPaymentRequest.Parser, new[]{ "ItemId", "Store", "Currency", "Price", "ModelId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.InitPaymentResponse), global::Com.Dorvoro.Roommultiplayer.Messages.InitPaymentResponse.Parser, new[]{ "Result", "ItemId", "TxId", "Reason" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.VerifyReceiptRequest), global::Com.Dorvoro.Roommultiplayer.Messages.VerifyReceiptRequest.Parser, new[]{ "ItemId", "Store", "TransactionId", "Receipt", "Currency" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.VerifyReceiptResponse), global::Com.Dorvoro.Roommultiplayer.Messages.VerifyReceiptResponse.Parser, new[]{ "ItemId", "Result", "Reason", "VerificationResult" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.Disconnect), global::Com.Dorvoro.Roommultiplayer.Messages.Disconnect.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.DisconnectResponse), global::Com.Dorvoro.Roommultiplayer.Messages.DisconnectResponse.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.DisconnectFromFacebookRequest), global::Com.Dorvoro.Roommultiplayer.Messages.DisconnectFromFacebookRequest.Parser, new[]{ "FacebookUserId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Dorvoro.Roommultiplayer.Messages.OnOpponentJoinRound), global::Com.Dorvoro.Roommultiplayer.Messages.OnOpponentJoinRound.Parser, null, null, null, null)
          }));
    }
    #endregion
  }
  #endregion
}

#endregion Designer generated code
