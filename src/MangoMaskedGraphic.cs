using UnityEngine;

/// <summary>
/// Holds the camera that draws the UI, set once the login window is up.
/// </summary>
public class MangoMaskedGraphic
{
    public static Camera UICamera;
}
