/*
 * Drives the full-screen chest opening sequence, revealing items one tap at a time. Start stores
 * the chest, textures a copy of the chest material, and after delayTime attaches a pointer-click
 * trigger that calls OnTap. The first tap notifies ChestsManager and opens the chest. Every item
 * tap waits 0.3 s and then calls GiveItem, which advances currItemIndex, prepares the card back
 * and fires the card animation. An animation event calls OnAnimationEvent to fill the card front,
 * and a tap while secondTap is set fast-forwards to that point. With no card pending and
 * cardsCount at zero, a tap pops the window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Dorvoro.Mango.Pvp.Messages;

public class ChestOpeningWindow : AWindow<ChestOpeningWindowConnector> {
	/// <summary>
	/// Counts items not yet handed out. GiveItem decrements it before the animation plays, so 0
	/// means the last item is showing.
	/// </summary>
	private int cardsCount;
	/// <summary>
	/// Index into chest.Items of the current item. It stays -1 until the first GiveItem, which also
	/// marks the next tap as the one that opens the chest.
	/// </summary>
	private int currItemIndex = -1;
	/// <summary>
	/// True from GiveItem until the cards animator's state exit or a fast-forward. While true, a
	/// tap skips the running card animation instead of requesting the next item.
	/// </summary>
	private bool secondTap = false;
	private Chest chest;
	public bool notifyServer = false;

	/// <summary>
	/// Fill is passed the negation of these two flags. Once a GearResponse or PowerplayUpdate
	/// arrives, Fill stops adding gear and stops adding the quantity to the charge display.
	/// </summary>
	private bool gearResponse = false;
	private bool powerplayUpdate = false;
	/// <summary>
	/// True during the 0.3 s wait before GiveItem. Taps in that window still reach the
	/// server-notification step but go no further.
	/// </summary>
	bool delay = false;
	private bool isPurchased;
	/// <summary>
	/// Set by a fast-forward tap so that reveal skips the coin and pearl particles.
	/// OnAnimationEvent resets it.
	/// </summary>
	private bool fastForward = false;

	/// <summary>
	/// Hooks the animation callbacks and the server-response callbacks; OnFinish removes the latter
	/// through UnregisterAllCallbacks(this). It also hides both bars and resets the reveal UI to
	/// its pre-open state.
	/// </summary>
	public ChestOpeningWindow() : base("GUI/Gatcha/ChestOpenPanel", ESortLayer.FULL_SCREEN) {
		connector.cardsEventWrapper.onEvent += OnAnimationEvent;
		connector.cardsEventWrapper.onSecondEvent += HideUnlocked;
		connector.cardsAnimator.GetBehaviour<OnStateExitEventBehaviour>().onStateExitEvent += OnAnimationSecondEvent;

		connector.cardsAnimator.ResetTrigger("Animate");
		connector.cardsAnimator.ResetTrigger("FastForward");
		ConnectionHandler.Get.RegisterResponseCallback<GearResponse>(OnGearResponse, this);
		ConnectionHandler.Get.RegisterResponseCallback<PowerplayUpdate>(OnPowerplayUpdate, this);

		BottomBarView.Get.Visible = false;
		TopBarView.Get.Visible = false;

		connector.cardIcon.SetActive(true);
		connector.tapToContinueText.SetActive(false);
		connector.revealedCard.SetActive(false);
		connector.tapToOpenText.gameObject.SetActive(true);
		connector.cardsInfoContainer.SetActive(false);
		connector.unlockedText.SetActive(false);
		connector.divisionBonusObj.SetActive(false);
	}

	/// <summary>
	/// Passing gearResponseReceived as true makes Fill skip adding gear from the start.
	/// </summary>
	public void Start(Chest chest, float delayTime = 0.1f, bool isPurchased = false, bool notifyServer = true, bool gearResponseReceived = false) {
		this.notifyServer = notifyServer;
		this.chest = chest;
		gearResponse = gearResponseReceived;
		cardsCount = chest.Items.Count;
	
		connector.cardsCount.text = cardsCount.ToString();

		this.isPurchased = isPurchased;

		ChestModel cm = Model.Get.chests[chest.Id];
		Texture t = Resources.Load<Texture>(Model.Get.chestTypes[cm.type].texture);
		Material m = new Material(connector.chestMesh.material);
		m.SetTexture("_MainTex", t);
		connector.chestMesh.material = m;

		GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.chestAppears);
		GlobalManager.instance.soundManager.PlayMusic(GlobalManager.instance.soundManager.openingSong);

		connector.StartCoroutine(InitialDelayCo(delayTime));
	}

	/// <summary>
	/// The click entry and the chest object appear only after the delay, so no tap reaches OnTap
	/// before then.
	/// </summary>
	private IEnumerator InitialDelayCo(float time) {
		yield return new WaitForSeconds(time);

		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => {OnTap();});
		connector.GetComponent<EventTrigger>().triggers.Add(entry);
		connector.chest.SetActive(true);
	}

	public void OnAnimationSecondEvent(int i) {
		secondTap = false;
	}

	public void HideUnlocked() {
		connector.unlockedText.SetActive(false);
	}

	/// <summary>
	/// Called by the card animation event, or directly by a fast-forward tap.
	/// </summary>
	public void OnAnimationEvent() {
		connector.revealedCard.SetActive(true);
		connector.cardsInfoContainer.SetActive(true);
		connector.cardsCount.text = cardsCount.ToString();
		
		if (!fastForward && chest.Items[currItemIndex].Type == "sc") {
			GlobalManager.instance.particleController.coinParticles1.SetParticles(connector.coinsStart.position, connector.coinsMidlle.position, connector.coinsEnd.position);
			GlobalManager.instance.particleController.coinParticles1.PlayParticles();
		} else if (!fastForward && chest.Items[currItemIndex].Type == "hc") {
			GlobalManager.instance.particleController.pearlParticles.SetParticles(connector.coinsStart.position, connector.coinsMidlle.position, connector.coinsEnd.position);
			GlobalManager.instance.particleController.pearlParticles.PlayParticles();
		}

		if (currItemIndex < chest.Items.Count) {
			connector.cardsInfo.Fill(chest.Items[currItemIndex], !gearResponse, !powerplayUpdate);
		}

		// After the last GiveItem, cardsCount is 0, so the prompt changes to "tap to continue" and
		// the card icon is hidden.
		if (cardsCount == 0) {
			connector.divisionBonusObj.SetActive(false);
			connector.tapToContinueText.SetActive(true);
			connector.cardIcon.SetActive(false);
		}

		fastForward = false;
	}

	public void OnTap() {
		// The server is notified only on the first tap: BuyChest for a purchased chest, OpenChest
		// otherwise. Clearing the flag keeps later taps from notifying again.
		if (notifyServer) {
			if (isPurchased) {
				ChestsManager.Get.BuyChest(chest);
			} else {
				ChestsManager.Get.OpenChest(chest);
			}

			notifyServer = false;
		}

		if (delay) {
			return;
		}

		// Fast-forward replaces the Animate trigger with FastForward and turns on the card
		// effects. It then runs the reveal and the end-of-card handler at once, so the next tap
		// can advance.
		if (secondTap) {
			fastForward = true;
			connector.cardsAnimator.ResetTrigger("Animate");
			connector.cardsAnimator.SetTrigger("FastForward");
			connector.cardsInfo.OnCardFxOn();
			HideUnlocked();
			OnAnimationEvent();
			OnAnimationSecondEvent(1);
			GlobalManager.instance.particleController.StopAllParticles();
		} else if (cardsCount > 0) {
			// The first reveal hides the prompt and plays the chest's Open animation; later
			// reveals play Tap with a click sound.
			if (currItemIndex == -1) {
				connector.tapToOpenAnimator.SetTrigger("Hide");
				connector.chestAnimator.SetTrigger("Open");
			} else {
				connector.chestAnimator.SetTrigger("Tap");
				GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.chestClick);
			}
			delay = true;
			connector.StartCoroutine(DelayFirstAnimationCoroutine());
		} else {
			{
				WindowManager.Get.Pop<ChestOpeningWindow>();
			}
		}
	}

	private IEnumerator DelayFirstAnimationCoroutine() {
		yield return new WaitForSeconds(0.3f);
		delay = false;
		GiveItem();
	}

	private void GiveItem() {
		// The count drops before the index rises. Example: with 3 items, the first call leaves
		// cardsCount 2 and currItemIndex 0.
		cardsCount--;
		currItemIndex++;

		// The bonus is shown only for gear items while leagueId is non-zero, as the league bonus
		// times 100, rounded. Example: a bonus of 0.15 shows 15; a bonus of 0 hides the object.
		if (LeaguesManager.Get.leagueId != 0 && chest.Items[currItemIndex].Type == "gear") {
			LeagueModel lm = Model.Get.leagues[LeaguesManager.Get.leagueId];
			double n = lm.bonus;
			connector.divisionBonusText.text = L.Loc("chest_open_division_bonus", new string[]{"division_bonus", ((int)(Math.Round(100 * n))).ToString()});
			connector.divisionBonusObj.SetActive(n != 0);
		} else {
			connector.divisionBonusObj.SetActive(false);
		}

		if (currItemIndex < chest.Items.Count) {
			connector.cardsInfo.FillReverse(chest.Items[currItemIndex]);

			Item item = chest.Items[currItemIndex];

			GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.newCardSound);
			if (item.Type == "powerplay") {
				GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.newCardParticles);
			}
		}

		// Marks the card animation as running, restarts the Animate trigger, and clears the
		// previous card's effects.
		secondTap = true;
		connector.cardsAnimator.ResetTrigger("FastForward");
		connector.cardsAnimator.SetTrigger("Animate");
		connector.cardsInfo.OnCardsFxOff();
	}

	private void OnGearResponse(GearResponse msg) {
		gearResponse = true;
	}

	private void OnPowerplayUpdate(PowerplayUpdate msg) {
		powerplayUpdate = true;
	}

	/// <summary>
	/// Restores both bars, stops music, coroutines and particles, and removes every server callback
	/// registered with this window as owner.
	/// </summary>
	public override void OnFinish () {
		GlobalManager.instance.soundManager.StopMusic();
		BottomBarView.Get.Visible = true;
		TopBarView.Get.Visible = true;
		connector.StopAllCoroutines();
		GlobalManager.instance.particleController.StopAllParticles();
		ConnectionHandler.Get.UnregisterAllCallbacks(this);
	}

	public override void OnFreeze() {
	}

	public override void OnUnfreeze() {
	}

	public override void Update() {
	}
}
