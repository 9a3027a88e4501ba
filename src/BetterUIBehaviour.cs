/*
 * Subclass of UIBehaviour that adds only a static debug flag, false by default.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BetterUIBehaviour : UIBehaviour
{
    public static bool isDebug = false;
}
