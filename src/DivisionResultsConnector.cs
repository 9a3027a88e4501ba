/*
 * Holds inspector references for the division results popup: the result label, the barrel scroll
 * of divisions and the continue button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DivisionResultsConnector : MonoBehaviour
{
    public Text resultText;
    public BarrelScroll barrelScroll;
    public Button continueButton;
}
