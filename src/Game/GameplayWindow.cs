/*
 * Base class for full-screen gameplay windows that keep a GameplayStatus. The constructor
 * subscribes to KickedOut. OnRoomInfo sorts the room's two players into local and opponent, fills
 * in the status and calls the OnGameplayDataChanged hook for subclasses. Being kicked out returns
 * to the main screen only if no round end has been recorded. FakeFinishMatch and FinishMatch both
 * end by pushing a DuelSummaryWindow.
 */
using System.Collections.Generic;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using UnityEngine.UI;
using Com.Dorvoro.Mango.Pvp.Messages;
using Game.Shooting;

namespace Game {
	public abstract class GameplayWindow<T> : AWindow<T> where T : MonoBehaviour {

		public GameplayWindow(string prefabPath) : base(prefabPath, ESortLayer.FULL_SCREEN) {
			var connection = Singleton<ConnectionHandler>.Get;
			connection.RegisterResponseCallback<KickedOut>(OnKickedOut, this);
			status = new GameplayStatus();
		}

		/// <summary>
		/// Expects at least two entries in Players and picks the local one by Id. Scores are
		/// rounded to whole numbers, so 3.6 points becomes 4. They are only overwritten once the
		/// round has started, so before that they keep their earlier values, which start at zero.
		/// </summary>
		void OnRoomInfo(RoomInfoResponse msg) {
			status.roomId = msg.RoomId;
			roomInfoResponse = msg;

			RoomPlayerMessage properMe, opponent;
			if (Singleton<Player>.Get.IsMe(msg.Players[0].Id)) {
				properMe = msg.Players[0];
				opponent = msg.Players[1];
			} else {
				opponent = msg.Players[0];
				properMe = msg.Players[1];
			}

			if (msg.IsRoundStarted) {
				status.playerScore = (int)Mathf.Round((float)properMe.Points);
				status.enemyScore = (int)Mathf.Round((float)opponent.Points);
			}

			status.playerName = properMe.Name;
			status.enemyName = opponent.Name;
			status.opponentFacebookUserId = opponent.FacebookUserId;

			OnGameplayDataChanged();
		}

		protected RoomInfoResponse roomInfoResponse;
		bool roundEndReceived;

		protected GameplayStatus status;
		protected class GameplayStatus {
			public int roomId;
			public string opponentFacebookUserId;
			public int playerScore;
			public int enemyScore;
			public string playerName;
			public string enemyName;
		}

		/// <summary>
		/// Ignores kicks aimed at other players. After a round end is recorded it does nothing, so
		/// the summary screen stays up. Otherwise it pops the shooting window and pushes
		/// MainScreenWindow only if that window is not already present.
		/// </summary>
		protected void OnKickedOut(KickedOut msg) {
			if (msg.PlayerId == Singleton<Player>.Get.playerID) {
				if (roundEndReceived==false) {
					Singleton<WindowManager>.Get.Pop<ShootingGameWindow>();
					if (Singleton<WindowManager>.Get.GetWindow<MainScreenWindow>() == null) {
						Singleton<WindowManager>.Get.Push<MainScreenWindow>();
					}
				}
			}
		}

		protected virtual void OnGameplayDataChanged() {
		}

		//For instant finish
		protected void FakeFinishMatch() {
			// Setting this flag first stops a later KickedOut from tearing down the summary window
			// pushed below.
			roundEndReceived = true;
			Singleton<OpponentConnectionLost>.Get.Deactivate();

			// Invented results with the local player as the winner, listed first with the opponent
			// second.
			var localMsg = new RoundWinnerMessage() {
				IsWinner = true,
				Name = Singleton<Player>.Get.playerName,
				PlayerId = Singleton<Player>.Get.playerID,
				Position = 1,
				Reward = 200,
				Score = 3,
				Trophies = 20,
				TrophiesDelta = 3
			};

			var opponentMsg = new RoundWinnerMessage() {
				IsWinner = false,
				Name = "Opponent",
				PlayerId = 1,
				Position = 2,
				Reward = 0,
				Score = 0,
				Trophies = 0,
				TrophiesDelta = 0
			};

			var w = Singleton<WindowManager>.Get.Push<DuelSummaryWindow>();
			w.Start(new List<RoundWinnerMessage>() { localMsg, opponentMsg }, status.roomId+1, status.opponentFacebookUserId, roomInfoResponse);
		}

		/// <summary>
		/// Unwinds the window stack to ShootingGameWindow before pushing the summary, then passes
		/// the server's winners list along unchanged.
		/// </summary>
		protected virtual void FinishMatch(EndRoundMessage msg, int roomId, string facebookId, RoomInfoResponse roomInforesponse) {
			Singleton<WindowManager>.Get.PopUntil<ShootingGameWindow>();
			var w = Singleton<WindowManager>.Get.Push<DuelSummaryWindow>();
			w.Start(msg.Winners, roomId, facebookId, roomInforesponse);
		}
    }
}
