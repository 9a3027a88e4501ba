using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button with its label.
/// </summary>
public class ButtonWithText : MonoBehaviour
{
    public Button button;
    public Text text;
}
