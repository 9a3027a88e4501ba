/*
 * Holds the scene references the game HUD works with, grouped under inspector headers. These cover
 * round counters, the timer and settings button, the objective panel, the target and aim helpers,
 * and HUD animators. They also cover both players' names and scores, powerplay prefab and
 * containers, notifications, reeling bars, and the reel and aim controls. The class has fields
 * only, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameHudConnector : MonoBehaviour {
    public Text[] roundCounters;
    public Text timer;
    public Button settingsButton;

    public ObjectivePanel objectivePanel;
    public UIFollowObject targetIndicator;
    public UIFollowFishSilhouette aimHelperPrefab;
    public Transform aimHelperContainer;

    [Header("Animations")]
    public Animator roundNumberAnimator;
    public Animator showUIAnimator;
    public AnimationEventWrapper roundNumberAnimationEvent;
    public Animator targetFishAnimation;
    public Animator timePulsingAnimation;
    public Animator timesUpAnimator;
    public Animator fishLostAnimator;
	public GearCompareAnimation gearCompareAnimation;

    [Header("Player Profile")]
    public Text playerNameMe;
    public Text scoreMe;

    [Header("Enemy Profile")]
    public Text playerNameEnemy;
    public Text scoreEnemy;

    [Header("Powerplays")]
    public GameObject powerplayPrefab;
    public Transform[] powerplayContainers;
    public Transform enemyPowerplayContainer;
    public RectTransform randomButtonArea;

    [Header("Notifications")]
    public NotificationDisplayer roundResultNotification;
    public AccuracyBonusNotification playerAccuracyBonusNotification;
    public EnemyTooltip enemyNotification;

    [Header("Reeling Bars")]
    public ReelingBar reelingBarMe;
    public ReelingBar reelingBarEnemy;

    [Header("Controllers")]
    public EventTrigger reelController;
    public TargetButton aimButton;
}
