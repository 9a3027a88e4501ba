/*
 * Groups the scene references of the duel result screen so the window code can reach them:
 * buttons, texts, particle anchor points, both player panels and their animators. It holds no
 * logic and is filled in from the Inspector.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DuelSummaryConnector: MonoBehaviour
{
	public Button playAgainYesButton;
	public Button playAgainNoButton;

	public Text roundResultText;
	public Text ribbonPrizeText;

	/// <summary>
	/// Coin particles travel from particleStart through particleMiddle to either the player or the
	/// opponent end point, picked by the round result.
	/// </summary>
	[Header("Particles positions")]
	public Transform particleStart;
	public Transform particlePlayerEnd;
	public Transform particleOpponentEnd;
	public Transform particleMiddle;

	[Header("Player")]
	public DuelSummaryPlayerInfo playerInfo;
	public Image chestIcon;
	public Sprite chestIconSlotsFull;
	public Text chestName;

	[Header("Opponent")]
	public DuelSummaryPlayerInfo opponentInfo;

	[Header("Animations")]
	public List<Animator> medals;
	public Animator playersAnimator;
	public Animator medalRibbonAnimator;
	public Animator playAgainAnimator;
	public Animator prizeRibbonAnimator;

	[Header("Round chest (unused for now)")] 
	public GameObject roundChest;
	public Text roundChestText;
	public Text roundChestProgress;
	public Image roundChestProgressBar;
	public AnimationEventWrapper roundChestAnimationEvent;
	public Animator starAnimator;
	public Animator newChestAnimator;
}
