using UnityEngine;

/// <summary>
/// Main screen connector.
/// </summary>
public class MainScreenConnector : MonoBehaviour
{
	/// <summary>
	/// The background.
	/// </summary>
	public GameObject background;
}
