/*
 * A server-list button that starts timing the game load and connects GameLoop to its config when
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerOption : MonoBehaviour
{
	public Button button;

	public Text label;

	// Use this for initialization
	void Start()
	{
		// Records the time since startup as the load-time reference as soon as the option appears.
		Singleton<StatsManager>.Get.gameLoadingTime = Time.realtimeSinceStartup;
	}

	public void Init(string label, ConnectionConfig config, System.Action onConnecting)
	{
		this.label.text = label;
		// On click, the load timer starts before the connection begins, and onConnecting runs only
		// after ConnectToServer has been called.
		button.onClick.AddListener(() =>
		{
			if(config.host == "10.6.2.124")
				Application.targetFrameRate = 30;

			Singleton<StatsManager>.Get.Begin("game_load_time");
			GameLoop.Get.ConnectToServer(config);

			if(onConnecting != null)
				onConnecting();
		});
	}
}
