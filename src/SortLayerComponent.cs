using UnityEngine;

/// <summary>
/// The sort layer of a view, read by ViewBase when it places a new sibling.
/// </summary>
public class SortLayerComponent : MonoBehaviour
{
    public int sortLayer;
}
