/*
 * Inspector-assigned widgets for the rename popup, plus the sprite and colour pairs the window
 * swaps between for valid and invalid input.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeNamePopupConnector : MonoBehaviour
{
    public Button closeButton;
    public Button confirmButton;
    public Text invalidNameText;
    public Text nameText;
    public Image textFieldBackground;
    public InputField input;
    public Sprite validNameSprite;
    public Sprite invalidSprite;
    public Color validColor;
    public Color invalidColor;
}
