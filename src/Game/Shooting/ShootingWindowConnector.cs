/*
 * Drives the shooting screen's UI: the wind indicator, the respawn countdown, bonus popups and the
 * two animated score counters. SetPlayerScore and SetEnemyScore only record a target value, and
 * Update then moves each displayed score toward it in timed steps. ShowDeathAnimation starts a
 * countdown that FixedUpdate ticks for as long as the death object stays active. Clicks on the
 * debug button are forwarded to whatever delegate is assigned to onDebugButtonClicked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game.Shooting
{
    public class ShootingWindowConnector : MonoBehaviour
    {
        public Button debugButton;
        public delegate void OnButtonClicked();
        public OnButtonClicked onDebugButtonClicked;

        [Header("Animations")]
        public Animator roundNumberAnimator;
        public Animator showUIAnimator;
        public AnimationEventWrapper roundNumberAnimationEvent;
        public Animator targetFishAnimation;
        public Animator last10SecondsAnimation;
        public Animator veinsPulsingAnimation;
        public Animator timePulsingAnimation;
        public Animator timesUpAnimator;
        public Animator fishLostAnimator;
        public GearCompareAnimation gearCompareAnimation;
        public AnimationEventWrapper gearCompareAnimationEvent;

        [Header("Player Profile")]
        public Text playerNameMe;
        public Text scoreMe;
        public Animator scoreMeAnimator;

        [Header("Enemy Profile")]
        public Text playerNameEnemy;
        public Text scoreEnemy;
        public Animator scoreEnemyAnimator;

        [Header("Powerplays")]
        public RectTransform randomButtonArea;

        [Header("Notifications")]
        public NotificationDisplayer roundResultNotification;
        public AccuracyBonusNotification playerAccuracyBonusNotification;
        public EnemyTooltip enemyNotification;

        [Header("Controllers")]
        public Text[] roundCounters;
        public TargetButton aimButton;
        public Text timer;

        [Header("Wind")]
        public Animator windAnimator;
        public AnimationEventWrapper windAnimationEvent;
        public GameObject windGameObject;
        public Transform windIconDirection;
        public Image windIconImage;
        public Slider leftWindSlider;
        public Slider rightWindSlider;
        /// <summary>
        /// Every SetWind call overwrites this with the absolute wind value.
        /// </summary>
        private float targetWind = -999f;

        [Header("Death")]
        public Text deathTimerText;
        public GameObject deathGameObject;
        private float deathTimer;
        public Animator deathAnimator;

        public GameObject bonusContainer;
        public Text bonusText;
        public GameObject smallBonusEffects;
        public GameObject bigBonusEffects;
        public Animator bonusAnimator;

        private int playerScore;
        private int enemyScore;
        private int targetPlayerScore;
        private int targetEnemyScore;
        private float lastPlayerScoreStepTime;
        private float lastEnemyScoreStepTime;
        public float scoreChangeStepDuration = 0.2f;
        public int scoreChangeStepValue = 10;

        private void Awake()
        {
            deathGameObject.SetActive(false);
            // The delegate is read at click time, so it can be assigned or replaced after Awake.
            debugButton.onClick.AddListener(() =>
            {
                if (onDebugButtonClicked != null)
                    onDebugButtonClicked();
            });
        }

        public void SetWind(float wind)
        {
            // The sliders show only the magnitude, and the sign picks which slider animates. For
            // example, wind -0.3 gives targetWind 0.3, and the left slider then moves between 0.28
            // and 0.3.
            targetWind = Mathf.Abs(wind);
            leftWindSlider.maxValue = 0.5f;
            rightWindSlider.maxValue = 0.5f;
            // Only an exact zero hides the wind display.
            if (wind.Equals(0))
            {
                windGameObject.SetActive(false);
            }
            else
            {
                windGameObject.SetActive(true);
                // A negative sign mirrors the icon horizontally. Zero never reaches this line, so
                // Mathf.Sign always returns 1 or -1 here.
                windIconDirection.localScale = new Vector3(Mathf.Sign(wind), 1, 1);
                windIconImage.material.SetFloat("_Speed", wind);
                if (wind < 0)
                {
                    leftWindSlider.value = targetWind - 0.02f;
                    // A loop count of -1 with Yoyo makes the slider swing back and forth between
                    // the two values indefinitely, one second per leg.
                    leftWindSlider.DOValue(targetWind, 1, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCubic);
                }
                else
                {
                    rightWindSlider.value = targetWind - 0.02f;
                    rightWindSlider.DOValue(targetWind, 1, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCubic);
                }
            }

        }

        public void ShowDeathAnimation(float deathtime)
        {
            deathGameObject.SetActive(true);
            // FixedUpdate counts this value down while the death object is active.
            deathTimer = deathtime;
        }

        public void HideDeathAnimation()
        {
            deathGameObject.SetActive(false);
        }

        private void FixedUpdate()
        {
            // The countdown pauses while the death object is hidden.
            if (!deathGameObject.activeSelf)
                return;
            // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep.
            deathTimer -= Time.deltaTime;
            // F0 rounds to whole seconds, so 2.6 is shown as 3.
            deathTimerText.text = L.Loc("respawn", "0", deathTimer.ToString("F0"));
        }

        public void ShowBonusText(string bonusName, bool big)
        {
            // Both effect groups are cleared first, so exactly one ends up active.
            bigBonusEffects.SetActive(false);
            smallBonusEffects.SetActive(false);

            if (big)
            {
                bigBonusEffects.SetActive(true);
                smallBonusEffects.SetActive(false);
            }
            else
            {
                bigBonusEffects.SetActive(false);
                smallBonusEffects.SetActive(true);
            }
            bonusText.text = L.Loc(bonusName);
            bonusAnimator.SetTrigger("Show");
        }

        public void SetPlayerScore(int score)
        {
            targetPlayerScore = score;
            // A decrease snaps the displayed score down at once, so the displayed score never
            // exceeds the target and Update only ever counts upward.
            if (score < playerScore)
                playerScore = score;

            scoreMe.text = playerScore.ToString("0");
            // The extra second delays the first step, so with the default settings counting starts
            // about 1.2 s after the call.
            lastPlayerScoreStepTime = Time.realtimeSinceStartup + 1f;
        }

        public void SetEnemyScore(int score)
        {
            targetEnemyScore = score;
            if (score < enemyScore)
                enemyScore = score;

            scoreEnemy.text = enemyScore.ToString("0");
            lastEnemyScoreStepTime = Time.realtimeSinceStartup + 1f;
        }

        void Update()
        {
            // Steps use real time, so they are unaffected by Time.timeScale. Mathf.Min stops the
            // last step from overshooting: from 0 to a target of 25 with step 10, the display
            // reads 10, 20 and then 25, one step every 0.2 s.
            if (playerScore != targetPlayerScore && Time.realtimeSinceStartup > lastPlayerScoreStepTime + scoreChangeStepDuration)
            {
                playerScore += Mathf.Min(scoreChangeStepValue, targetPlayerScore - playerScore);
                lastPlayerScoreStepTime = Time.realtimeSinceStartup;
                scoreMe.text = playerScore.ToString("0");
                scoreMeAnimator.SetTrigger("AddScore");
            }

            // Mirrors the player counter's stepping for the enemy score.
            if (enemyScore != targetEnemyScore && Time.realtimeSinceStartup > lastEnemyScoreStepTime + scoreChangeStepDuration)
            {
                enemyScore += Mathf.Min(scoreChangeStepValue, targetEnemyScore - enemyScore);
                lastEnemyScoreStepTime = Time.realtimeSinceStartup;
                scoreEnemy.text = enemyScore.ToString("0");
                scoreEnemyAnimator.SetTrigger("AddScore");
            }
        }

    }
}
