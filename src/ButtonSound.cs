/*
 * Plays the shared button-click sound through SoundManager whenever the Button on the same
 * GameObject is clicked. Refresh registers the listener again.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonSound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PlaySound);
    }

    public void Refresh()
    {
        GetComponent<Button>().onClick.AddListener(PlaySound);
    }

    void PlaySound()
    {
        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.buttonClick);
    }
}
