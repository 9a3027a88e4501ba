/*
 * Placeholder barrel-scroll row that ignores every position change.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishDetails : MonoBehaviour, IBarrelChanged
{
    public void OnPositionChanged(int i)
    {}
}
