/*
 * Shows a powerplay's localized name and description, its icon, and a background loaded from the
 * icon path plus "BG". Both buttons simply close the popup.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PowerplayInfoPopupWindow : AWindow<PowerplayInfoPopupConnector> {
	public PowerplayInfoPopupWindow() : base("GUI/Powerplays/PowerplayInfoPopup", ESortLayer.POPUP) {
		isFullScreen = false;
	}

	public void Start(PowerplayModel ppModel) {
		// A false result from IsFirstTap counts as the first viewing. The popup then shows the
		// "new" label and the continue button instead of close, and reports the tap to the server
		// and to PowerplayManager.
		bool isFirstTime = !GlobalManager.instance.powerPlayManager.IsFirstTap(ppModel.id);
		connector.newPowerplayText.gameObject.SetActive(isFirstTime);
		connector.closeBtn.gameObject.SetActive(!isFirstTime);
		connector.continueButton.gameObject.SetActive(isFirstTime);
		connector.title.text = L.Loc(ppModel.name);
		connector.description.text = L.Loc(ppModel.description);
		Sprite icon = Resources.Load<Sprite>(ppModel.icon);
		connector.powerplayIcon.sprite = icon;
		icon = Resources.Load<Sprite>(ppModel.icon + "BG");
		connector.powerplayBackground.sprite = icon;
		connector.closeBtn.onClick.AddListener(delegate { Singleton<WindowManager>.Get.Pop<PowerplayInfoPopupWindow>(); });
		connector.continueButton.onClick.AddListener(delegate { Singleton<WindowManager>.Get.Pop<PowerplayInfoPopupWindow>(); });

		if(isFirstTime) {
			Singleton<ConnectionHandler>.Get.SendNotification(new PowerplayFirstTap { PowerplayId = ppModel.id }, true);
			GlobalManager.instance.powerPlayManager.SetFirstTap(ppModel.id);
		}
	}

	public override void OnFinish() {
	}

	public override void OnFreeze() {
	}

	public override void OnUnfreeze() {
	}

	public override void Update() {
	}
}
