/*
 * Holds the matchmaking screen's scene references for the matchmaking window to read: both
 * players' texts, coin and trophy displays, animators, coin particle anchor points and timing
 * values. Its one method pops that window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MatchmakingConnector : MonoBehaviour
{
    public ProgressBar progressBarProgress;

    public Text coinsSumText;

    public Button backButton;

    [Header("Player")]
    public Image playerAvatar;
    public Text playerTrophies;
    public Text playerName;
    public Text playerCoinsText;

    [Header("Opponent")]
    public Text opponentTrophies;
    public Text opponentName;
    public Text opponentCoinsText;
    public Image roomLogo;

    public GameObject findingOpponentText;

    [Header("Animations")]
    public Animator windowAnimator;
    public Animator opponentTrophiesAnimator;
    public Animator coinsAnimator;
    public Animator backPanelAnimator;
    public Animator loopingAvatarsAnimator;
    public Transform avatarsContainer;
    [Range(0, 5)] public float delayAfterCoinsShown;

    [Header("Particles")]
    public Transform coinStart1;
    public Transform coinStart2;
    public Transform coinMiddle1;
    public Transform coinMiddle2;
    public Transform coinEnd;

    /// <summary>
    /// Delays and durations in seconds, limited to 0 to 5 in the Inspector.
    /// </summary>
    [Header("Animations intervals")]
    [Range(0, 5)] public float delayBeforeCoins = 0.8f;
    [Range(0, 5)] public float transferingCoinsTime = 2f;
	[Range(0, 5)] public float delayAfterCoinsTransfered = 1f;

    [HideInInspector] public bool roomLeft;

    /// <summary>
    /// Public so UI events can call it; it only pops MatchmakingWindow.
    /// </summary>
    public void LeaveMatchmakingWindow()
    {
        Singleton<WindowManager>.Get.Pop<MatchmakingWindow>();
    }
}
