/*
 * Builds a Unity AnimationCurve from a text pattern of space-separated points, each point a group
 * of four semicolon-separated floats used as time, value, in-tangent and out-tangent. Init fills
 * the curve of an instance whose pattern is already set. ParseFishAggression instead creates a new
 * instance from a pattern and stores the multiplier on it. CurveLength reads the time of the last
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FishAggression
{
    public int id;
    public string pattern;
    public float aggressionIncreaseMultiplier;
    
    public AnimationCurve curve = new AnimationCurve();

    public float CurveLength
    {
        get
        {
            // The curve needs at least one key, because Last throws on an empty key array.
            return curve.keys.Last().time;
        }
    }

    public void Init()
    {
        List<string> points = new List<string>(pattern.Split(' '));
        foreach (string point in points)
        {
            // Repeated spaces split into empty tokens, and these are skipped.
            if (point != string.Empty)
            {
                AddPointToCurve(point, curve);
            }
        }
    }

    private static void AddPointToCurve(string point, AnimationCurve curve)
    {
        List<string> values = new List<string>(point.Split(';'));
        List<float> floats = new List<float>(values.Count);
        foreach (string val in values)
        {
            floats.Add(float.Parse(val));
        }
        
        // A point with fewer than four values throws here, and any values after the fourth are
        // ignored.
        Keyframe kf = new Keyframe(floats[0], floats[1], floats[2], floats[3]);
        curve.AddKey(kf);
    }

    public static FishAggression ParseFishAggression(string pattern, float modifier)
    {
        FishAggression model = new FishAggression();
        List<string> points = new List<string>(pattern.Split(' '));
        foreach (string point in points)
        {
            if (point != string.Empty)
            {
                AddPointToCurve(point, model.curve);
            }
        }

        model.aggressionIncreaseMultiplier = modifier;

        return model;
    }
}
