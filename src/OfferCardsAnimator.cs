/*
 * Fires the "OfferPackBuy" trigger on the child Animators OfferCard0, OfferCard1 and OfferCard2
 * when the matching public flag is set. The flags are checked every frame, and a private flag per
 * card makes each trigger fire once; nothing in this class clears those private flags.
 */
using UnityEngine;

public class OfferCardsAnimator : MonoBehaviour
{
    public bool card0Trigger;
    public bool card1Trigger;
    public bool card2Trigger;

    private bool isCard0Triggered;
    private bool isCard1Triggered;
    private bool isCard2Triggered;

    public void Update()
    {
        if (card0Trigger && !isCard0Triggered)
        {
            isCard0Triggered = true;
            transform.Find("OfferCard0").GetComponent<Animator>().SetTrigger("OfferPackBuy");
        }

        if (card1Trigger && !isCard1Triggered)
        {
            isCard1Triggered = true;
            transform.Find("OfferCard1").GetComponent<Animator>().SetTrigger("OfferPackBuy");
        }

        if (card2Trigger && !isCard2Triggered)
        {
            isCard2Triggered = true;
            transform.Find("OfferCard2").GetComponent<Animator>().SetTrigger("OfferPackBuy");
        }
    }
}
