/*
 * Plays the round summary animations with two hard-coded fish results, wiring the same event chain
 * as the summary window so the sequence can be started and reset from buttons. Both fish use
 * FishId -1, so Fill skips the fish model lookup and the icon load, and the player is the winner.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundAnimationTest : MonoBehaviour
{
    public RoundSummaryConnector roundSummary;
    public Button startCountEverythingButton;
    public Button startCountOnlyTotalButton;
    public Button resetButton;

    public ScorePanel scorePanel;

    // Use this for initialization
    void Start()
    {
        Com.Dorvoro.Mango.Pvp.Messages.Fish player = new Com.Dorvoro.Mango.Pvp.Messages.Fish();

        // The player's weight 28.7 and time 4.7 are both below the enemy's 45.6 and 123.99, so
        // Fill gives the player's lines the worse color and the enemy's lines the better one.
        player.WeightScore = 28.7;
        player.AimingScore = 34.5;
        player.TimeScore = 4.7;
        player.TargetScore = 145.5;
        player.TotalScore = 213.4;

        player.FishId = -1;
        player.IsCaught = true;
        player.IsWinner = true;
        player.Stars = 4;

        Com.Dorvoro.Mango.Pvp.Messages.Fish enemy = new Com.Dorvoro.Mango.Pvp.Messages.Fish();

        enemy.WeightScore = 45.6;
        enemy.AimingScore = 15.4;
        enemy.TimeScore = 123.99;
        enemy.TargetScore = 66.7;
        enemy.TotalScore = 251.69;

        enemy.FishId = -1;
        enemy.IsCaught = true;
        enemy.IsWinner = false;
        enemy.Stars = 3;

        scorePanel.Init(player, enemy);

        roundSummary.playerFish.Fill(player, enemy, null, "Player");
        roundSummary.enemyFish.Fill(enemy, player, null, "Enemy");

        roundSummary.playerFish.SetFillPointsEvent(FillPoints);
        roundSummary.playerFish.SetFishAnimationEvent(AnimateFish);

        // The enemy score is set before any animation runs.
        roundSummary.enemyScore.text = "1";

        roundSummary.playerFish.SetStarsFillEvent(AnimatePlayerStars);
        roundSummary.enemyFish.SetStarsFillEvent(AnimateEnemyStars);
    }

    public void FillPoints()
    {
        roundSummary.playerScore.text = "1";
    }

    /// <summary>
    /// Starting the winner animation begins the whole chain: its events call FillPoints and
    /// AnimateFish, the fish animations start the stars, and the score panel appears once both
    /// sides finish their stars.
    /// </summary>
    public void OnStartCountOnlyTotalClick()
    {   
        roundSummary.playerFish.WinnerAnimation();
    }

    public void AnimateFish()
    {
        roundSummary.playerFish.FishAnimation();
        roundSummary.enemyFish.FishAnimation();
    }

    public void AnimatePlayerStars()
    {
        roundSummary.playerFish.AnimateStars(OnPlayerStarsFilled);
    }

    public void AnimateEnemyStars()
    {
        roundSummary.enemyFish.AnimateStars(OnEnemyStarsFilled);
    }

    void OnPlayerStarsFilled()
    {
        roundSummary.playerFish.starsFilled = true;

        OnStarsFilled();
    }

    void OnEnemyStarsFilled()
    {
        roundSummary.enemyFish.starsFilled = true;

        OnStarsFilled();
    }

    void OnStarsFilled()
    {
        // Both flags are required, so the score appears only after the later of the two star
        // animations finishes.
        if (roundSummary.playerFish.starsFilled && roundSummary.enemyFish.starsFilled)
        {
            roundSummary.scoreAnimator.SetTrigger("Show");
        }
    }

    public void OnResetClick()
    {
        scorePanel.ResetAnimations();

        roundSummary.scoreAnimator.SetTrigger("Reset");

        roundSummary.playerFish.winnerAnimator.SetTrigger("Reset");
        roundSummary.playerFish.fishIconAnimator.SetTrigger("Reset");

        roundSummary.enemyFish.fishIconAnimator.SetTrigger("Reset");
        
        roundSummary.playerFish.starDisplayer.ResetStars();
        roundSummary.enemyFish.starDisplayer.ResetStars();

        roundSummary.playerScore.text = "0";
    }
}
