/*
 * Inspector-assigned references to the conflict popup's two buttons and its message text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccountConflictPopupConnector : MonoBehaviour
{
    public Button yesButton;
    public Button noButton;
    public Text textInfo;
}
