/*
 * Shows a non-fullscreen popup with a title, a message and two buttons, whose labels and callbacks
 * are set by Start after construction.
 */
using UnityEngine;
using Com.Dorvoro.Roommultiplayer.Messages;
using Com.Dorvoro.Mango.Pvp.Messages;

// WARNING: does not work like most AWindows - has different functionality
public class ChoiceWindow : AWindow<ChoiceConnector> {
	
	public ChoiceWindow() : base("GUI/ChoiceWindow/ChoiceWindow", ESortLayer.POPUP) {
		isFullScreen = false;
	}

	public void Start(string labelText, string infoText, System.Action onLeftButton, string leftButtonLabel, System.Action onRightButton, string rightButtonLabel){
		connector.titleText.text = labelText;
		connector.infoText.text = infoText;
		connector.leftButtonText.text = leftButtonLabel;
		connector.rightButtonText.text = rightButtonLabel;
		

		// Each button runs its optional callback, then pops the window; listeners are added, not
		// replaced, so a second Start call stacks them.
		connector.leftButton.onClick.AddListener(()=>{
			if (onLeftButton!=null)onLeftButton();
			WindowManager.Get.Pop<ChoiceWindow>();
		});
		connector.rightButton.onClick.AddListener(()=>{
			if (onRightButton!= null)onRightButton();
			WindowManager.Get.Pop<ChoiceWindow>();
		});
	}

	public override void OnFreeze() {
	}

	public override void OnUnfreeze() {
	}

	public override void Update() {
	}

	public override void OnFinish() {
	}


}
