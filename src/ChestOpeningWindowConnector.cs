/*
 * Holds the scene references ChestOpeningWindow drives: animators for the cards, chest and prompt,
 * the card info panel, texts and toggled objects, and the three transforms used as start, middle
 * and end points of the coin and pearl particle paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestOpeningWindowConnector : MonoBehaviour {
	public Animator cardsAnimator;
	public AnimationEventWrapper cardsEventWrapper;
	public Text cardsCount;
	public GameObject revealedCard;
	public GameObject cardsInfoContainer;
	public Animator chestAnimator;
	public Animator tapToOpenAnimator;
	public SkinnedMeshRenderer chestMesh;
	public GameObject cardIcon;
	public GameObject tapToContinueText;
	public GameObject tapToOpenText;
	public CardsInfo cardsInfo;
	public Transform coinsStart;
	public Transform coinsMidlle;
	public Transform coinsEnd;
	public GameObject unlockedText;
	public GameObject divisionBonusObj;
	public Text divisionBonusText;
	public GameObject chest;
}
