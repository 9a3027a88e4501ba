/*
 * One debug command row: label, two parameter fields and a send button.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/Debug/DebugCmdBar")]
public class DebugCmdBar : MonoBehaviour
{
    public Text label;
    public InputField p1;
    public InputField p2;
    public Button sendBtn;
}
