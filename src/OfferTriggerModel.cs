/*
 * Serializable record of named trigger conditions: min/max pairs for trophies, sc and ppBalance,
 * plus win and lose streaks, delay, date and highest fishery.
 */
using System;
using UnityEngine;

[Serializable]
public class OfferTriggerModel
{
    public int id;

    public string name;

    public int minTrophies;
    public int maxTrophies;

    public int scMin;
    public int scMax;

    public int ppBalanceMin;
    public int ppBalanceMax;

    public int winStreak;
    public int loseStreak;

    public int delay;

    public string date;

    public int highestFisheryUnlocked;
}
