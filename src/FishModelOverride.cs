using UnityEngine;

/// <summary>
/// On a fish placed in the fishery prefab: the fish star model that sets its size and fight.
/// </summary>
public class FishModelOverride : MonoBehaviour
{
    public int fishStarModelId;
}
