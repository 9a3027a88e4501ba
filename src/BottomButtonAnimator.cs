using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animator of a bottom button.
/// </summary>
public class BottomButtonAnimator : MonoBehaviour
{
    /// <summary>
    /// The animator.
    /// </summary>
    public Animator animator;

    /// <summary>
    /// The button.
    /// </summary>
    public Button button;

    /// <summary>
    /// Is the home button (will start selected).
    /// </summary>
    public bool isHomeButton;

    /// <summary>
    /// Is currently selected.
    /// </summary>
    private bool selected;

    /// <summary>
    /// The select trigger.
    /// </summary>
    public string selectTrigger = "Select";

    /// <summary>
    /// The unselect trigger.
    /// </summary>
    public string unselectTrigger = "Unselect";

    /// <summary>
    /// The home start selected trigger.
    /// </summary>
    public string homeSelection = "Selected";

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start ()
    {
        // Each button tracks its own selection flag on click, apart from the bar's glow handling.
        button.onClick.AddListener(() => OnClick());

        if (isHomeButton)
        {
            // Only the home button starts in its selected state.
            animator.SetTrigger(homeSelection);
        }
    }

    /// <summary>
    /// Called when clicking on the button.
    /// </summary>
    private void OnClick()
    {
        // A second click while selected sends no trigger, so the select animation does not
        // restart.
        if (!selected)
        {
            animator.SetTrigger(selectTrigger);
            selected = true;
        }
    }

    /// <summary>
    /// Select this button.
    /// </summary>
    public void Select()
    {
        // Clearing the opposite trigger first stops a pending unselect from playing after this
        // select.
        animator.ResetTrigger(unselectTrigger);
        animator.SetTrigger(selectTrigger);
        selected = true;
    }

    /// <summary>
    /// Unselect this button.
    /// </summary>
    public void Unselect()
    {
        // Clearing a pending select keeps a fast reselect and unselect from leaving both triggers
        // queued.
        animator.ResetTrigger(selectTrigger);
        animator.SetTrigger(unselectTrigger);
        selected = false;
    }
}
