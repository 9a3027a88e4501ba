using UnityEngine;

/// <summary>
/// Marks the canvas that holds the windows.
/// </summary>
public class MainCanvas : MonoBehaviour
{
}
