/*
 * Holds the Text that FPSDisplayer writes the frame rate into.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplayerConnector : MonoBehaviour
{
	public Text text;
}
