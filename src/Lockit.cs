/*
 * On Start, replaces its Text with the localized string once, using id as the key or the text
 * itself when id is empty, and uppercases the result if upperCase is set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[DisallowMultipleComponent]
[AddComponentMenu("UI/Lockit", 1010)]
public class Lockit : MonoBehaviour {
	public string id;
    public bool upperCase;

    void Start() {
        Text textC = GetComponent<Text>();
        string value = L.Loc((string.IsNullOrEmpty(id) ? textC.text : id.Trim()));
        if (upperCase) {
            value = value.ToUpper();
        }
        textC.text = value;
    }
}
