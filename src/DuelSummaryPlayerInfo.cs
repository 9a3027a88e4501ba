/*
 * Shows one side of a duel result. Fill takes the round message and shows the name, a default
 * avatar until the Facebook avatar arrives, a zero prize and the trophy count from before the
 * round; it also sets the noTrophies animator flag. Later calls from the window update the score
 * and prize texts, count trophies up or down in a coroutine and fire animator triggers.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Com.Dorvoro.Roommultiplayer.Messages;
using Com.Dorvoro.Mango.Pvp.Messages;

public class DuelSummaryPlayerInfo : MonoBehaviour
{
	public Text playerPointsText;
	public Image playerAvatar;
	public Text playerNameText;
	public Text playerPrizeText;
	public Text playerTrophiesText;
	public Text tooltipText;

	[Header("Animations")]
	public Animator tooltipAnimator;
	public Animator playerAnimator;

	/// <summary>
	/// Write-only: each assignment adds the handler to the wrapper's second event and keeps any
	/// handlers added earlier.
	/// </summary>
	public Action AnimationEvent
	{
		set
		{
			playerAnimator.GetComponent<AnimationEventWrapper>().onSecondEvent += value;
		}
	}

	RoundWinnerMessage player;

	int gainedTrophies;
	int startingTrophies;

	public void Fill(RoundWinnerMessage winner, string facebookId = null)
	{
		player = winner;
		playerNameText.text = winner.Name;
		playerAvatar.sprite = GlobalManager.instance.spriteController.defaultAvatar;

		if(facebookId == null)
			FacebookManager.Get.GetMyAvatar( OnGetAvatar );
		else
			FacebookManager.Get.GetAvatar( facebookId, OnGetAvatar );

		FillPrize(0);

		gainedTrophies = player.TrophiesDelta;
		// Starts from the total before this round. For example, 120 trophies with a delta of 8
		// shows 112, and UpdateTrophies later counts up to 120.
		startingTrophies = player.Trophies - gainedTrophies;
		playerTrophiesText.text = startingTrophies.ToString();
		SetNoTrophiesBool();
	}

	public void FillScore(int value)
	{
		playerPointsText.text = value.ToString();
	}

	public void FillPrize(int value)
	{
		playerPrizeText.text = "+" + value;
	}

	void OnGetAvatar(string id, Sprite sprite)
	{
		playerAvatar.material = null;
		playerAvatar.sprite = sprite;
	}

	public void UpdateTrophies(float time, Action onEndCoroutine)
	{
		StartCoroutine(UpdateTrophiesCoroutine(time, onEndCoroutine));
	}

	/// <summary>
	/// Steps one trophy per tick, spacing the ticks by time divided by the size of the delta. For
	/// example, time 0.38 and delta -4 gives four red decrements 0.095 s apart. The last lines
	/// write the true total in white, so any count drift from the float loop is not left on screen.
	/// </summary>
	IEnumerator UpdateTrophiesCoroutine (float time, Action onEndCoroutine)
	{
		float currentTime = 0f;
		if(gainedTrophies < 0)
		{
			gainedTrophies = -gainedTrophies;
		}

		while (currentTime < time)
		{

			if(player.TrophiesDelta < 0)
			{
				playerTrophiesText.color = Color.red;
				playerTrophiesText.text = (--startingTrophies).ToString();
			}
			else
			{
				playerTrophiesText.text = (++startingTrophies).ToString();
			}

			currentTime += time/gainedTrophies;
			yield return new WaitForSeconds(time/gainedTrophies);
		}

		playerTrophiesText.color = Color.white;
		playerTrophiesText.text = player.Trophies.ToString();

		if(onEndCoroutine != null)
			onEndCoroutine();
	}

	public void SetTooltip (string text)
	{
		tooltipAnimator.SetTrigger("Show");
		tooltipText.text = text;
	}

	private void SetNoTrophiesBool()
	{
		// The window reads this flag to decide whether this panel counts trophies or is skipped.
		playerAnimator.SetBool("noTrophies", player.TrophiesDelta == 0);
	}

	public void SetDrawBool(bool value)
	{
		playerAnimator.SetBool("draw", value);
	}

	public void ShowPrize()
	{
		playerAnimator.SetTrigger("ShowPrize");
	}
}
