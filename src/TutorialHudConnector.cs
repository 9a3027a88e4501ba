/*
 * Holds the inspector-wired references for the tutorial fishing HUD. These cover the aim helper
 * prefab and its container, the welcome texts and animation hooks, one notification per tutorial
 * hint with its arrows, and the reel bar, reel touch area and aim button that the HUD toggles per
 * minigame phase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorialHudConnector : MonoBehaviour
{
    public UIFollowObject targetIndicator;
    /// <summary>
    /// Instantiated once per fish silhouette by the HUD window and parented under
    /// aimHelperContainer.
    /// </summary>
    public UIFollowFishSilhouette aimHelperPrefab;
    public Transform aimHelperContainer;

    public Text[] welcomeTexts;

    [Header("Animations")]
    public Animator welcomeTextAnimator;
    public AnimationEventWrapper welcomeTextAnimationEvent;

    [Header("Notifications")]
    public NotificationDisplayer welcomeToFishingBattleNotification;
    public NotificationDisplayer beforeABattleNotification;
    public NotificationDisplayer pullToAimNotification;
    public GameObject pullToAimArrow;
    public NotificationDisplayer aimAtFishNotification;
    public NotificationDisplayer releaseToCastNotification;
    public AccuracyBonusNotification accuracyBonusNotification;
    public NotificationDisplayer tapToPullNotification;
    public GameObject tapToPullArrow;
    public NotificationDisplayer stayInGreenZoneNotification;
    public NotificationDisplayer congratulationsNotification;

    [Header("Controllers")]
    public ReelingBar reelingBarMe;
    public EventTrigger reelController;
    public TargetButton aimButton;
}
