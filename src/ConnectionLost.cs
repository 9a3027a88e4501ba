/*
 * Shows at most one connection-lost popup under the first Canvas found, updates its message on
 * every call, and on hide destroys it and restores the time scale recorded when it first appeared.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectionLost : Singleton<ConnectionLost>
{

	private ConnectionLostPopup popup;

	private float prevTimeScale;

	public bool Visible {
		get {
			return popup != null;
		}
	}

	public void ShowPopup(string message, bool showThrobber = false)
	{
		if (popup == null)
		{
			prevTimeScale = Time.timeScale;
			popup = Singleton<PrefabManager>.Get.CreatePrefab<ConnectionLostPopup> ();

			// Icons are toggled only when the prefab has a throbber assigned, so the no-wifi image
			// keeps its prefab state otherwise.
			if (popup.throbber != null) {
				popup.noWifiImage.SetActive (!showThrobber);
				popup.throbber.SetActive (showThrobber);
			}

			popup.transform.SetParent(Object.FindObjectOfType<Canvas>().transform, false);
		}

		popup.message.text = message;
	}

	public void HidePopup()
	{
		if (popup != null)
		{
			Time.timeScale = prevTimeScale;
			Object.Destroy(popup.gameObject);
			popup = null;
		}
	}
}
