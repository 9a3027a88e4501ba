/*
 * Holds the battle button that the end-of-tutorial popup wires its click handler to.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndTutorialPopupConnector : MonoBehaviour
{
    public Button battleButton;
}
