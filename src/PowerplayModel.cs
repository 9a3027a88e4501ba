/*
 * Serializable record for one powerplay: name, description, icon, a harmful flag, two numeric
 * parameters and availability.
 */
using System;

[Serializable]
public class PowerplayModel
{
    public int id;

    public string name;
    public string description;

    public string icon;

    public bool isHarmful;

    public float parameter;//competitor_slow
    public float parameter2;//dud_chance

    public bool available;

    public PowerplayModel()
    {

    }
}
