/*
 * Static RegisterGameplay and UnregisterGameplay hooks. Both bodies are empty, so calling them has
 * no effect.
 */
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using Gameplay.Archery;
using Gameplay.Enemies;
using Com.Dorvoro.Mango.Pvp.Messages;
using Gameplay.Player;

public class ManagedConnectionHandler{

	public static void RegisterGameplay() {
		
	}

	public static void UnregisterGameplay() {

	}
}
