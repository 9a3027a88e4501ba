/*
 * Holds inspector references for three bottom-bar button animators and for a selection glow's
 * transform and animator; it has no logic of its own.
 */
using UnityEngine;

public class BottomBarConnector : MonoBehaviour
{
    public BottomButtonAnimator gearButton;
    public BottomButtonAnimator homeButton;
    public BottomButtonAnimator shopButton;
    public Transform selectedGlow;
    public Animator selectedAnimator;
}
