/*
 * Holds the vertical barrel scroll and close button that RoomDetailsWindow uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomDetailsConnector : MonoBehaviour
{
    public BarrelScrollVertical scroll;
    public Button closeButton;
}
