/*
 * Shows a non-fullscreen popup whose single button opens the store URL held by Model. Start
 * disables the popup blend and wires the button, and its lifecycle overrides do nothing.
 */
namespace GUI
{
	using UnityEngine;
	using DG.Tweening;
	using UnityEngine.UI;
	using Common.Managers;

	public class ForcedUpdatePopup : AWindow<ForcedUpdatePopupConnector>
	{

		public ForcedUpdatePopup() : base("GUI/Popup/ForcedUpdatePopup", ESortLayer.POPUP)
		{
			// Style popup
			isFullScreen = false;
		}

		public void Start()
		{
			Singleton<WindowManager>.Get.SetBlendActivePop(false);

			// Assigns button event
			connector.goToStoreButton.onClick.AddListener(OnButtonClick);
		}

		protected virtual void OnButtonClick()
		{
			Application.OpenURL(Singleton<Model>.Get.storeURL);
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
}
