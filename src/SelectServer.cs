/*
 * Debug server picker: lists preset connection configs as buttons and mirrors the tutorial toggle
 * into TutorialManager. It also offers a button that clears all PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectServerConnector : MonoBehaviour
{
	public Transform content;
	public GameObject serverChoicePrefab;

	public Button resetPlayerPrefsButton;
	public Toggle ftueEnabled;

	public InputField playerIdInput;
}

public class SelectServerWindow : AWindow<SelectServerConnector>
{
	public SelectServerWindow() : base("GUI/SelectServer/SelectServer", ESortLayer.MAIN)
	{
	}

	public void Start()
	{
		AddServerOption("localhost", new ConnectionConfig("localhost", 8701, false, "/bottle/8702", urlEscape: true));

		AddServerOption("Alex", new ConnectionConfig("10.6.2.114", 8701, false, "/bottle/8702", urlEscape: true));
		AddServerOption("Sam", new ConnectionConfig("10.6.2.80", 8701, false, "/bottle/8702", urlEscape: true));

		AddServerOption("(old)dev-1", new ConnectionConfig("game-dev.example", 443, true, "/bottle/8719", urlEscape: true));
		AddServerOption("(new)dev-2", new ConnectionConfig("game-dev.example", 443, true, "/bottle/8720", urlEscape: true));
		AddServerOption("(test)dev-3", new ConnectionConfig("game-dev.example", 443, true, "/bottle/8721", urlEscape: true));

		AddServerOption("Archery Production", new ConnectionConfig("game-production.example", 443, true, "/", useEndpointSchemeName: true, urlEscape: true));

		// The current toggle state is copied once here, and the listener below keeps it in sync
		// afterwards.
		Singleton<TutorialManager>.Get.ftueEnabled = connector.ftueEnabled.isOn;
		// The reset button deletes every PlayerPrefs key, including any stored auth ID.
		connector.resetPlayerPrefsButton.onClick.AddListener(PlayerPrefs.DeleteAll);
		connector.ftueEnabled.onValueChanged.AddListener((value) =>
		{
			Singleton<TutorialManager>.Get.ftueEnabled = value;
		});
	}
	
	void AddServerOption(string serverName, ConnectionConfig config)
	{
		// Each option is created under the content list without keeping its world position, so the
		// layout places it.
		var go = GameObject.Instantiate(connector.serverChoicePrefab, connector.content, false);
		ServerOption option = go.GetComponent<ServerOption>();
		// ServerOption connects first and then runs this callback. A non-empty trimmed player ID
		// is stored under AUTH_ID; an empty field keeps the stored ID. A login window is then
		// pushed.
		option.Init(serverName, config, () =>
		{
			var playerId = connector.playerIdInput.text.Trim();

			if (playerId.Length > 0)
				PlayerPrefs.SetString(Constants.AUTH_ID, playerId);

			Singleton<WindowManager>.Get.Push<LoginWindow>().Start();
		});
	}

	public override void Update()
	{
	}

	public override void OnFreeze()
	{
	}

	public override void OnUnfreeze()
	{
	}

	public override void OnFinish()
	{
	}
}
