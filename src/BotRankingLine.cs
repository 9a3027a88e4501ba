/*
 * Fills one recycled ranking row with the BotManager line at position i, or blanks the row beyond
 * the last line.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BotRankingLine : MonoBehaviour, IBarrelChanged
{
    public Text line;

    public void OnPositionChanged(int i)
    {
        if (BotManager.Instance == null) return;
        if (BotManager.Instance.RankingLines.Count <= i)
        {
            line.text = String.Empty;
            return;
        }

        line.text = BotManager.Instance.RankingLines[i];
    }
}
