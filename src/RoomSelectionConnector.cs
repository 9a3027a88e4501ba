/*
 * Holds the scroll content, snapping scroll and scaling animation that RoomSelectionView uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomSelectionConnector : MonoBehaviour
{
    public RectTransform scrollContent;
    public SnappingScroll scroll;
    public RoomScalingAnimation roomScalingAnim;
}
