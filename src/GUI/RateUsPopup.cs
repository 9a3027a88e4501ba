/*
 * Shows a non-fullscreen rate-us popup with later and rate buttons that both pop it; OnFinish then
 * removes the RATE_US entry from UIQueue and returns the main screen to Home.
 */
namespace GUI
{
	using UnityEngine;
	using DG.Tweening;
	using UnityEngine.UI;

	public class RateUsPopup : AWindow<RateUsPopupConnector>
	{
		public const string RATE_US_CLICKED = "RATE_US_CLICKED";

		/// <summary>
		/// Construction already shows the top and bottom bars, switches the main screen to Home and
		/// disables the blend.
		/// </summary>
		public RateUsPopup() : base("GUI/Popup/RateUsPopup", ESortLayer.POPUP)
		{
			// Style popup
			isFullScreen = false;

			TopBarView.Get.Visible = true;
			BottomBarView.Get.Visible = true;
			MainScreenWindow.Get.OnChangeScreenButton(ViewType.Home);

			Singleton<WindowManager>.Get.SetBlendActivePop(false);
		}

		/// <summary>
		/// For example, 10 duels won gives the key RATE_US_SEEN_10.
		/// </summary>
		public static string PrefsKey(int duelsWon)
		{
			return "RATE_US_SEEN_" + duelsWon;
		}

		public void Start()
		{
			// Assigns button event
			connector.laterButton.onClick.AddListener(OnLaterClick);
			connector.rateButton.onClick.AddListener(OnRateClick);
		}

		void OnRateClick()
		{
			// Opens the Android market page for this app's identifier.
			Application.OpenURL("market://details?id=" + Application.identifier);
			PlayerPrefs.SetInt(RATE_US_CLICKED, 1);

			Singleton<WindowManager>.Get.Pop();
		}

		void OnLaterClick()
		{
			Singleton<WindowManager>.Get.Pop();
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
			Singleton<UIQueue>.Get.RemoveElement(UIQueueElementType.RATE_US);
			MainScreenWindow.Get.OnChangeScreenButton(ViewType.Home);
		}
	} 
}
