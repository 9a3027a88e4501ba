/*
 * Shows the end-of-season standings of one division in a popup. Start copies the season-end
 * ranking into a list and inserts null rows as separators where the next-league delta changes
 * between neighbours. It then centres a barrel scroll on the local player's row, adjusted for
 * separators inserted above it. When the popup finishes, it pushes the promotion popup if the
 * message carries a promotion, else the division results popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Game;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;

public class DivisionPopup : AWindow<DivisionPopupConnector>
{
	/// <summary>
	/// One entry per ranked player plus null separator rows; its count, separators included, sets
	/// the barrel scroll length.
	/// </summary>
	public List<PlayerRank> ranking;
	/// <summary>
	/// Index in ranking of the null row closing the promotion zone, or -1 until one is found.
	/// </summary>
	public int promotionZoneIndex;
	public LeagueUpdate.Types.SeasonEnd seasonEndMsg;
	/// <summary>
	/// Keyed by player id; if an id appears twice in the message, the later position overwrites the
	/// earlier one.
	/// </summary>
	public Dictionary<long, LeagueUpdate.Types.LeaguePosition> playerToPosition;

	public DivisionPopup() : base("GUI/LeaguePopups/DivisionPopup", ESortLayer.POPUP)
	{
		isFullScreen = false;
	}

	public void Start(LeagueUpdate.Types.SeasonEnd seasonEndMsg)
	{
		this.seasonEndMsg = seasonEndMsg;
		LeagueModel division = Singleton<Model>.Get.leagues[seasonEndMsg.LeagueId];
		connector.divisionName.text = L.Loc(division.name);
		connector.leagueIcon.sprite = Resources.Load<Sprite>(division.icon);

		connector.continueButton.onClick.SetListener(OnContinueButton);

		// Stays 0 if the local player's id is not in the ranking.
		int playerPosition = 0;
		ranking = new List<PlayerRank>();
		for (int i = 0; i < seasonEndMsg.Ranking.Count; i++)
		{
			PlayerRank pr = new PlayerRank();
			pr.Player = seasonEndMsg.Ranking[i].Player;
			pr.Rank = seasonEndMsg.Ranking[i].Score;
			ranking.Add(pr);

			if (pr.Player.Id == Singleton<Player>.Get.playerID)
			{
				playerPosition = i;
			}
		}

		// Counts separators inserted at an index below the player's row, so playerPosition can be
		// moved to the player's index in the final list.
		int playerShift = 0;
		promotionZoneIndex = -1;

		// Walks upward from the last row, so an insert at j only shifts rows already visited; it
		// stops at 1 because each step compares row j with row j-1. Example deltas [1,1,0,0,-1]:
		// at j=4 the -1 row starts a zone and gets a null above it; at j=2 row 1 has delta 1, so
		// promotionZoneIndex=2, giving [A,B,null,C,D,null,E].
		for (int j = seasonEndMsg.Ranking.Count - 1; j > 0; j--)
		{
			if (seasonEndMsg.Ranking[j].NextLeagueDelta != seasonEndMsg.Ranking[j - 1].NextLeagueDelta)
			{
				if (seasonEndMsg.Ranking[j].NextLeagueDelta == -1)
				{
					ranking.Insert(j, null);
					// The check is strictly less-than, so a separator inserted exactly at
					// playerPosition is not counted.
					if (j < playerPosition)
					{
						playerShift++;
					}
				}

				// If the delta jumps straight from 1 to -1, both branches run and two nulls end up
				// at j.
				if (seasonEndMsg.Ranking[j - 1].NextLeagueDelta == 1)
				{
					promotionZoneIndex = j;
					ranking.Insert(promotionZoneIndex, null);
					if (j < playerPosition)
					{
						playerShift++;
					}
				}
			}
		}

		playerPosition += playerShift;

		// With no promotion boundary found, a separator is appended after the last row unless this
		// division is the model's last division.
		if (promotionZoneIndex == -1 && division.id != Singleton<Model>.Get.lastDivision.id)
		{
			promotionZoneIndex = ranking.Count;
			ranking.Insert(promotionZoneIndex, null);
		}

		playerToPosition = new Dictionary<long, LeagueUpdate.Types.LeaguePosition>();

		for (int j = 0; j < seasonEndMsg.Ranking.Count; j++)
		{
			playerToPosition[seasonEndMsg.Ranking[j].Player.Id] = seasonEndMsg.Ranking[j];
		}

		// Passes the player's index after separators were added.
		connector.StartCoroutine(SetupBarrelScrollCo(playerPosition));

		connector.timer.transform.parent.gameObject.SetActive(false);

		Singleton<WindowManager>.Get.SetBlendActivePop(false);
	}

	private IEnumerator SetupBarrelScrollCo(int playerPosition)
	{
		// Init and SetMiddleScreen run at the end of the frame, not inside Start.
		yield return new WaitForEndOfFrame();
		connector.barrelScroll.Init(ranking.Count, 0);
		connector.barrelScroll.SetMiddleScreen(playerPosition);
	}

	public void OnContinueButton()
	{
		Singleton<WindowManager>.Get.Pop<DivisionPopup>();
	}

	public override void Update()
	{
	}

	public override void OnFreeze()
	{
	}

	public override void OnUnfreeze()
	{
	}

	/// <summary>
	/// Runs when the popup closes and hands the same season-end message to the next popup.
	/// </summary>
	public override void OnFinish()
	{
		if (seasonEndMsg.Promotion)
		{
			Singleton<WindowManager>.Get.Push<PromotionPopup>().Start(seasonEndMsg);
		}
		else
		{
			Singleton<WindowManager>.Get.Push<DivisionResultsPopup>().Start(seasonEndMsg);
		}
	}
}
