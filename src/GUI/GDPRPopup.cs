/*
 * Shows a non-fullscreen consent popup. Start stores an init callback, fills the description with
 * two localized link texts and wires the accept button.
 */
namespace GUI
{
	using UnityEngine;
	using UnityEngine.UI;
	using System;
	using DG.Tweening;
	using Common.Managers;

	public class GDPRPopup : AWindow<GDPRPopupConnector>
	{
		private Action sendInitRequest;

		public GDPRPopup() : base("GUI/Popup/GDPRPopup", ESortLayer.POPUP)
		{
			// Style popup
			isFullScreen = false;
		}

		public void Start(Action sendInitRequest)
		{
			this.sendInitRequest = sendInitRequest;
			Singleton<WindowManager>.Get.SetBlendActivePop(false);

			connector.descriptionText.text = L.Loc("gdpr_description", "GDPR_LINK_1", L.Loc("gdpr_link_1"), "GDPR_LINK_2", L.Loc("gdpr_link_2"));

			// Assigns button event
			connector.acceptButton.onClick.AddListener(OnButtonClick);
		}

		/// <summary>
		/// Accepting records GDPR_SEEN as 1, reports consent to IronSourceManager, runs the init
		/// callback stored by Start, which therefore must be called first, and then pops this
		/// popup.
		/// </summary>
		protected virtual void OnButtonClick()
		{
			PlayerPrefs.SetInt("GDPR_SEEN", 1);
			BetterSingleton<IronSourceManager>.get.OnConsentSpecified(true);
			sendInitRequest();
			Singleton<WindowManager>.Get.Pop<GDPRPopup>();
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
