/*
 * Holds inspector references for the shooting tutorial's UI: the welcome texts, the welcome
 * animation and its event wrapper, the step-by-step notification displayers, the aim arrow and the
 * aim button. It has no logic of its own; ShootingTutorialWindow reads these fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootingTutorialConnector : MonoBehaviour
{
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
    public NotificationDisplayer congratulationsNotification;

    [Header("Controllers")]
    public TargetButton aimButton;
}
