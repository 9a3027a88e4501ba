/*
 * Fills one recycled log row with BotManager's entry at position i, or blanks the row when i is
 * past the end.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BotLogLine : MonoBehaviour, IBarrelChanged
{
    public Text logText;

    public void OnPositionChanged(int i)
    {
        if (BotManager.Instance == null) return;
        if (BotManager.Instance.logs.Count <= i)
        {
            logText.text = String.Empty;
            return;
        }

        logText.text = BotManager.Instance.logs.ElementAt(i).Value;
    }
}
