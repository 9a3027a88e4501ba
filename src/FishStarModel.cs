/*
 * Holds the tuning for one star level of one fish: weight, points and health ranges, size and
 * regeneration. Both properties look up the linked record through the Model singleton on every
 * read, and a missing id throws.
 */
using System;
using Google.Protobuf;
using MiniJSON;



[Serializable]
public class FishStarModel
{
    public int id;
    public int fishId;
    public int stars;
    public float minWeight;
    public float maxWeight;
    public float minPoints;
    public float maxPoints;
    public float minHealthPoints;
    public float maxHealthPoints;
    public float sizeMultiplier;
    public float hpRegeneration;
    public int fishAggressionId;

    public FishModel FishModel { get { return Model.Get.GetFishModel(fishId); } }
    public FishAggression FishAggression { get { return Model.Get.GetFishAggression(fishAggressionId); } }
}
