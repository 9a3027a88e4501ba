/*
 * Loads a prefab for entries of the Model.Get.fishes table, then a second later writes one JSON
 * text to the Unity log. OnEnable walks the table by integer key from 1 up to Count - 1. For each
 * key it queues an asset request and appends the fish name at once; the prefab is appended only
 * when its load callback runs. Coroutineee writes four parallel arrays ordered by position in
 * fishes: names, speed curves as text, FishGrid JSON and FishSpine JSON. GenerateCurveString,
 * ReadPoints and PrintPoints flatten a FishGrid speed curve into one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using MiniJSON;
using UnityEngine;
using AssetBundles;
using System.Collections;
using StringBuilder = System.Text.StringBuilder;

class FishPrefabSeralizeHelper : MonoBehaviour
{    
    List<GameObject> fishes;
    List<string> names;
    private void OnEnable()
    {
        fishes = new List<GameObject>(Model.Get.fishes.Count);
        names = new List<string>(Model.Get.fishes.Count);
        // Starting at key 1 means at most Count - 1 entries are added, so the presized capacity is
        // never exceeded.
        for (int i = 1; i < Model.Get.fishes.Count; i++)
        {
            AssetBundleManager.GetAsset<GameObject>("scene_hawaii_assets", Model.Get.fishes[i].prefab, (prefab) =>
            {
                fishes.Add(prefab);
            });            
            names.Add(Model.Get.fishes[i].name);
        }

        StartCoroutine(Coroutineee());
    }

    IEnumerator Coroutineee()
    {
        // Only prefabs whose load callbacks have run before this one-second wait ends are in
        // fishes and get written.
        yield return new WaitForSeconds(1);
        StringBuilder sb = new StringBuilder();
        sb.Append("{\n\t\"names\" : [");
        for (int i = 0; i < fishes.Count; i++)
        {
            GameObject fish = fishes[i];
            sb.Append("{");
            sb.AppendFormat("\n\t\t\"name\":{0}\n\t", Json.Serialize(names[i]));
            sb.Append("}");
            // Every array uses this separator rule: no comma follows the element that equals the
            // last prefab in fishes.
            sb.Append(fish == fishes.Last() ? string.Empty : ",");
        }
        sb.Append("\n\t],\n\t\"speedModifier\" : [");
        foreach (GameObject fish in fishes)
        {
            sb.Append("{");
            sb.AppendFormat("\n\t\t\"speedModifier\":{0}\n\t", Json.Serialize(GenerateCurveString(fish.GetComponent<FishGrid>().speedModifier)));
            sb.Append("}");
            sb.Append(fish == fishes.Last() ? string.Empty : ",");
        }
        sb.Append("\n\t],\n\t\"fishes\" : [");
        foreach (GameObject fish in fishes)
        {
            sb.AppendFormat("\n\t\t{0}{1}\n\t", JsonUtility.ToJson(fish.GetComponent<FishGrid>()), fish == fishes.Last() ? string.Empty : ",");
        }
        sb.Append("\n\t],\n\t\"spines\" : [");
        foreach (GameObject fish in fishes)
        {
            sb.AppendFormat("\n\t\t{0}{1}\n\t", JsonUtility.ToJson(fish.GetComponent<FishSpine>()), fish == fishes.Last() ? string.Empty : ",");
        }

        sb.Append("\n\t]\n}");
        string debug = sb.ToString();
        Debug.Log(sb.ToString());
    }

    string GenerateCurveString(AnimationCurve curve)
    {
        Vector4[] pointList = new Vector4[curve.length];
        ReadPoints(pointList, curve);
        return PrintPoints(pointList, curve);
    }

    void ReadPoints(Vector4[] pointList, AnimationCurve curve)
    {
        for (int i = 0; i < curve.keys.Length; i++)
        {
            pointList[i] = new Vector4(curve.keys[i].time, curve.keys[i].value, curve.keys[i].inTangent, curve.keys[i].outTangent);
        }
    }

    string PrintPoints(Vector4[] pointList, AnimationCurve curve)
    {
        string labelData = string.Empty;

        foreach (Vector4 point in pointList)
        {
            // Example: a key at time 0.5 with value 1, in tangent 0 and out tangent 2 gives
            // 0.5000,1.00,0.00,2.00; keys are joined by commas, with none after the last.
            labelData += point.x.ToString("0.0000") + "," + point.y.ToString("0.00") + "," + point.z.ToString("0.00") + "," + point.w.ToString("0.00") + (point == pointList.Last() ? string.Empty : ",");                       
        }
        return labelData;
    }
}
