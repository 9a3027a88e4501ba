/*
 * Animates the two total-score texts counting up from zero to each side's total over the length of
 * the assigned animation clip. Init stores both fish and their totals, showing "-" for a side
 * without a caught fish and "0.0" otherwise. Counting begins only after StartCountingTotal, and
 * Update advances it each frame. ResetAnimations clears the progress and counters so the count can
 * run again from zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour
{
    private bool countTotal;
    private bool countSize;
    private bool countTime;

    Com.Dorvoro.Mango.Pvp.Messages.Fish playerFish;
    Com.Dorvoro.Mango.Pvp.Messages.Fish enemyFish;

    float currTotalPlayer;
    float currSizePlayer;
    float currTimePlayer;
    float currTargetPlayer;

    float currTotalEnemy;
    float currSizeEnemy;
    float currTimeEnemy;
    float currTargetEnemy;

    public AnimationClip animationClip;
    float animationProgress;

    public int frames = 12;

    [Header("Fish player Points")]
    public Text totalPointsText;
    public Text sizePointsText;
    public Text timePointsText;

    [Header("Fish enemy Points")]
    public Text totalPointsTextEnemy;
    public Text sizePointsTextEnemy;
    public Text timePointsTexEnemy;

    double playerTotal;
    double enemyTotal;

    public void Init(Com.Dorvoro.Mango.Pvp.Messages.Fish playerFish, Com.Dorvoro.Mango.Pvp.Messages.Fish enemyFish)
    {
        this.playerFish = playerFish;
        this.enemyFish = enemyFish;

        // A missing fish counts as total 0, so its text never counts up.
        playerTotal = playerFish != null ? playerFish.TotalScore : 0;
        enemyTotal = enemyFish != null ? enemyFish.TotalScore : 0;

        if (playerFish == null || !playerFish.IsCaught)
        {
            totalPointsText.text = "-";
        }
        else
        {
            totalPointsText.text = "0.0";
        }

        if (enemyFish == null || !enemyFish.IsCaught)
        {
            totalPointsTextEnemy.text = "-";
        }
        else
        {
            totalPointsTextEnemy.text = "0.0";
        }
    }

    void Update()
    {
        CountOnlyTotal();
    }

    public void StartCountingTotal()
    {
        countTotal = true;

        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.roundSummaryPoints);
    }

    private void CountOnlyTotal()
    {
        float duration = animationClip.length;
        if (countTotal)
        {
            // While progress is below the clip length, each side shows the elapsed fraction times
            // its total. With a 2 second clip and a total of 213.4, it reads 106.7 after 1 second.
            if (animationProgress / duration < 1)
            {
                animationProgress += Time.deltaTime;

                // Once a side's value reaches its total it stops being updated, while the other
                // side can keep counting.
                if (currTotalPlayer < playerTotal)
                {
                    currTotalPlayer = (animationProgress / duration) * (float)playerTotal;
                    totalPointsText.text = currTotalPlayer.ToString("0.0");
                }

                if (currTotalEnemy < enemyTotal)
                {
                    currTotalEnemy = (animationProgress / duration) * (float)enemyTotal;
                    totalPointsTextEnemy.text = currTotalEnemy.ToString("0.0");
                }

            }
            else
            {
                // After the clip length has passed, the exact totals are written each frame, but
                // only for caught fish, so a "-" stays as it is.
                if (playerFish != null && playerFish.IsCaught)
                {
                    totalPointsText.text = playerTotal.ToString("0.0");
                }
                if (enemyFish != null && enemyFish.IsCaught)
                {
                    totalPointsTextEnemy.text = enemyTotal.ToString("0.0");
                }
            }
        }
    }

    public void ResetAnimations()
    {
        countTotal = false;
        countSize = false;
        countTime = false;

        currTotalPlayer = 0;
        currSizePlayer = 0;
        currTimePlayer = 0;
        currTargetPlayer = 0;

        currTotalEnemy = 0;
        currSizeEnemy = 0;
        currTimeEnemy = 0;
        currTargetEnemy = 0;

        animationProgress = 0;
    }
}
