/*
 * Fires the Animator trigger named by triggerName once, on the first frame the trigger flag is
 * true.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimDelayHelper : MonoBehaviour
{
    public string triggerName;
    public bool trigger;

    bool wasTriggered;

    void OnEnable()
    {
        // Re-arms the one-shot so the trigger can fire again after each re-enable.
        wasTriggered = false;
    }

    void Trigger()
    {
        GetComponent<Animator>().SetTrigger(triggerName);
    }

    // Update is called once per frame
    void Update()
    {
        if (trigger && !wasTriggered)
        {
            Trigger();
            wasTriggered = true;
        }
    }
}
