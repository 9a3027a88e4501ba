/*
 * Singleton that holds the room table. ParseJson replaces the instance with a freshly deserialized
 * one built from JSON text.
 */
using System.Collections.Generic;
using System;
using Brarimex.Xcraft.Server;

public class HelloModel : Singleton<HelloModel> {
	public Dictionary<int, RoomModel> rooms;

	public int foo;
	public int bar;
	[NonSerialized]
	public bool isDownloaded = false;

	public static void ParseJson(string model) {
		object obj = MiniJSON.Json.Deserialize(model);
		instance = Deserializer.Deserialize<HelloModel>(obj);
	}

	/// <summary>
	/// Returns -1 when no room table has been loaded, which is different from 0 for a loaded but
	/// empty table.
	/// </summary>
	public int GetRoomsCount() {
		if (rooms==null) {
			return -1;
		}
		return rooms.Count;
	}

	/// <summary>
	/// Returns null for two cases, a table that has not been loaded and an unknown id, so callers
	/// cannot tell them apart.
	/// </summary>
	public RoomModel GetRoomModel(int roomId) {
		if (rooms==null) {
			return null;
		}
			if (rooms.ContainsKey(roomId)==false) {
			return null;
		}

		return rooms[roomId];
	}
}
