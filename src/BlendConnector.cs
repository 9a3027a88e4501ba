/*
 * Holds the EventTrigger that Blend listens to for pointer clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BlendConnector : MonoBehaviour
{
    public EventTrigger eventTrigger;
}
