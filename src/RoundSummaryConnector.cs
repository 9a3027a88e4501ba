/*
 * Holds the inspector references that the round summary window and test scene drive.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundSummaryConnector : MonoBehaviour
{
    public Text currentRoundText;

    public Text playerScore;
    public Text enemyScore;
    public Animator scoreAnimator;
    public ScorePanel scorePanel;

    public Text nextRoundCountdownText;

    public Animator drawNotification;

    [Header("Fish summaries")]
    public PlayerFishSummary playerFish;
    public PlayerFishSummary enemyFish;
}
