using System;
using UnityEngine;

/// <summary>
/// Raises onStateExitEvent with the layer index when the animator leaves the state.
/// </summary>
public class OnStateExitEventBehaviour : StateMachineBehaviour
{
    public event Action<int> onStateExitEvent;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onStateExitEvent != null)
        {
            onStateExitEvent(layerIndex);
        }
    }
}
