/*
 * Connects archery gameplay to the PvP connection. MonitorGameplay subscribes to opponent draw,
 * shoot and score messages, chosen-player messages and match-end messages, then sets inGame. Each
 * handler passes its message on through the matching public event. Outgoing rotation, shot and
 * bot-score sends are dropped while inGame is false. A MatchEnd raises onMatchEnded, unregisters
 * every handler and clears mainPlayer, so MonitorGameplay has to be called again for the next
 * match.
 */
using System;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using Gameplay.Archery;
using Gameplay.Player;
using Gameplay.Enemies;
using Com.Dorvoro.Roommultiplayer.Messages;

public class ServerBetting : BetterSingleton<ServerBetting> {

	Gameplay.Archery.PlayerInfo playerInfo = null;

	bool inGame;
	public ChoosedPlayer mainPlayer;

	public event Action<OpponentDrawBow> onOpponentDrawBow;
	public event Action<OpponentShootArow> onOpponentShootArow;
	public event Action<OpponentScored, Action> onOpponentHit;
	public event Action<bool, int, int> onPlayerChoosed;
	public event Action onMatchEnded;


	public event Action gameStart;

	/// <summary>
	/// False until a ChoosedPlayer message arrives, and false again after UnmonitorGameplay clears
	/// mainPlayer.
	/// </summary>
	public bool IsMainPlayer {
		get { return mainPlayer==null? false : Singleton<Player>.Get.playerID == mainPlayer.PlayerId; }
	}

	public void MonitorGameplay() {
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<OpponentDrawBow>(OpponentDrawBow, this);
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<OpponentShootArow>(OpponentShootArow, this);
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<ChoosedPlayer>(OnChoosedPlayer, this);
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<OpponentScored>(OnOpponentHit, this);
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<MatchEnd>(MatchEnded, this);
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<EndRoundMessage>(OnRoundEnd, this);
		inGame = true;
	}

	private void OnRoundEnd(EndRoundMessage obj) {
		
	}

	/// <summary>
	/// Unregisters exactly the six callbacks MonitorGameplay added. After that, outgoing sends are
	/// ignored and IsMainPlayer returns false.
	/// </summary>
	public void UnmonitorGameplay() {
		Singleton<ConnectionHandler>.Get.UnregisterResponseCallback<OpponentDrawBow>(OpponentDrawBow, this);
		Singleton<ConnectionHandler>.Get.UnregisterResponseCallback<OpponentShootArow>(OpponentShootArow, this);
		Singleton<ConnectionHandler>.Get.UnregisterResponseCallback<ChoosedPlayer>(OnChoosedPlayer, this);
		Singleton<ConnectionHandler>.Get.UnregisterResponseCallback<OpponentScored>(OnOpponentHit, this);
		Singleton<ConnectionHandler>.Get.UnregisterResponseCallback<MatchEnd>(MatchEnded, this);
		Singleton<ConnectionHandler>.Get.UnregisterResponseCallback<EndRoundMessage>(OnRoundEnd, this);
		inGame = false;
		mainPlayer = null;
	}

	void MatchEnded(MatchEnd msg) {
		if (onMatchEnded!=null) {
			onMatchEnded();
		}
		UnmonitorGameplay();
	}

	/// <summary>
	/// The stored message drives IsMainPlayer. The event receives whether the local player was
	/// chosen, along with the message's Bots and ChoosedBotId.
	/// </summary>
	void OnChoosedPlayer(ChoosedPlayer obj) {
		mainPlayer = obj;
		if (onPlayerChoosed!=null) {
			onPlayerChoosed(Singleton<Player>.Get.playerID == obj.PlayerId, obj.Bots, obj.ChoosedBotId);
		}
	}

	void OpponentDrawBow(OpponentDrawBow info) {
		if (onOpponentDrawBow!=null) {
			onOpponentDrawBow(info);
		}
	}

	public void SendRotationInfo(float x, float z) {
		if (inGame==false) {
			return;
		}
		Singleton<ConnectionHandler>.Get.SendNotification(new DrawBow() { Pointx = x, Pointz = z }, false);
	}

	public void ShootArow(Vector3 direction, float power) {
		if (inGame==false) {
			return;
		}
		var msg = new PlayerShootArow() {
			Dirx = direction.x,
			Diry = direction.y,
			Dirz = direction.z,
			Strength = power
		};

		Singleton<ConnectionHandler>.Get.SendNotification(msg, true);
	}

	void OpponentShootArow(OpponentShootArow msg) {
		if (onOpponentShootArow!=null) {
			onOpponentShootArow(msg);
		}
	}

	/// <summary>
	/// Not gated by inGame, unlike the other sends. During a tutorial the score is built but never
	/// sent.
	/// </summary>
	public void OnHit(int mobId, int pointsForHit, Vector3 pointOfImpact) {
		var msg = new PlayerScored() {
			Score = pointsForHit,
			Pointx = pointOfImpact.x,
			Pointy = pointOfImpact.y,
			Pointz = pointOfImpact.z,
			MobId = mobId
		};
		if (Singleton<TutorialManager>.Get.IsTutorial==false) {
			Singleton<ConnectionHandler>.Get.SendNotification(msg, true);
		}
	}

	/// <summary>
	/// Scores for mobs the spawner cannot find are ignored, and nothing happens when no one is
	/// subscribed. The impact point arrives in the enemy's local space and is converted to world
	/// space in place before the event is raised. When a subscriber runs the callback, it
	/// recomputes the world point from the enemy's transform at that moment, then spawns the hit
	/// info and hits the enemy.
	/// </summary>
	void OnOpponentHit(OpponentScored msg) {
		var spawner = BetterSingleton<EnemiesSpawnersManager>.get;
		var enemy = spawner.GetMob(msg.MobId);
		if (enemy == null) {
			return;
		}

		if (onOpponentHit != null) {
			Vector3	localPoint = new Vector3((float)msg.Pointx, (float)msg.Pointy, (float)msg.Pointz);
			Vector3 worldPoint = enemy.transform.TransformPoint(localPoint);
			msg.Pointx = worldPoint.x;
			msg.Pointy = worldPoint.y;
			msg.Pointz = worldPoint.z;
			onOpponentHit(msg, () => {
				localPoint = enemy.transform.TransformPoint(localPoint);
				BetterSingleton<PlayerArchery>.get.SpawnHitInfo(localPoint, msg.Score, true);
				enemy.GotHit(localPoint, Vector3.forward);
			});
		}
	}

	public void SendBotScored(int score) {
		if (inGame==false) {
			return;
		}

		var msg = new BotScored();
		msg.Score = score;
		Singleton<ConnectionHandler>.Get.SendNotification(msg, true);
	}

	/// <summary>
	/// Only raises gameStart and does not check inGame.
	/// </summary>
	public void GameStarted() {
		if (gameStart!=null) {
			gameStart();
		}
	}
}
