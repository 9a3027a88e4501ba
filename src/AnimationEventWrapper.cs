using System;
using UnityEngine;

/// <summary>
/// Animation clips call OnEvent and OnSecondEvent; scripts listen to the two events.
/// </summary>
public class AnimationEventWrapper : MonoBehaviour
{
    public event Action onEvent;
    public event Action onSecondEvent;

    public void OnEvent()
    {
        if (onEvent != null)
        {
            onEvent();
        }
    }

    public void OnSecondEvent()
    {
        if (onSecondEvent != null)
        {
            onSecondEvent();
        }
    }
}
