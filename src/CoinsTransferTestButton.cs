/*
 * Fires the animator's Burst trigger on each click of the assigned button; it is wired once in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsTransferTestButton : MonoBehaviour {
    public Animator animator;
    public Button button;

    public void Start()
    {
        button.onClick.AddListener(delegate {
            animator.SetTrigger("Burst");
        });
    }
}
