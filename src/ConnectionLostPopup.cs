/*
 * Holds the connection-lost prefab's message text, throbber and no-wifi image.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/Popup/connectionLost")]
public class ConnectionLostPopup : MonoBehaviour {

	public Text message;
	public GameObject throbber;
	public GameObject noWifiImage;
	
}
