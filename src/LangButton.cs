/*
 * Holds the flag image, frame, button and language code for one language choice.
 */
using UnityEngine;
using UnityEngine.UI;

using Com.Dorvoro.Mango.Pvp.Messages;

[Prefab("GUI/Settings/LangButton")]
public class LangButton : MonoBehaviour {
	
	public Image flag;
    public Image frame;
    public string lang;
    public Button button;

}
