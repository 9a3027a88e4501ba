/*
 * Builds the pre-match powerplay picker. It creates one tile per available powerplay with its
 * charge count, adds "soon" placeholders up to six tiles, and keeps three slot ids that the tiles
 * fill through SelectPowerPlay and UnselectPowerPlay. Play locks every input and sends all three
 * ids, including -1 for an empty slot. It then stores them in Minigame and replaces this window
 * with MatchmakingWindow for the same room and rematch flag.
 */
using System.Collections.Generic;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using UnityEngine.UI;

public class PowerPlaySelectionWindow : AWindow<PowerplaySelectionConnector> {
	public int roomID;

	private List<PowerplayToSelect> powerplays = new List<PowerplayToSelect>();
	private const int minPowerplaysCount = 6;
	/// <summary>
	/// One id per slot; -1 marks an empty slot. This same array is handed to Minigame.
	/// </summary>
	private int[] selectedPowerplays = new int[] { -1, -1, -1 };
	private bool isRematch;

	public PowerPlaySelectionWindow() : base("GUI/Powerplays/PowerplaySelectionWindow", ESortLayer.POPUP) {
		isFullScreen = false;
	}

	public void Start(int roomID, bool isRematch = false) {
		int powerPlaysCounter = 0;
		this.isRematch = isRematch;

		PowerplayManager ppManager = GlobalManager.instance.powerPlayManager;

		foreach(KeyValuePair<int, PowerplayModel> powerplayModel in Singleton<Model>.Get.powerplays) {
			if(powerplayModel.Value.available) {
				PowerplayToSelect instance = Object.Instantiate(connector.powerplayPrefab, connector.powerplaysContainer);
				instance.Init(powerplayModel.Key, ppManager.GetChargesNum(powerplayModel.Key));
				powerplays.Add(instance);
				powerPlaysCounter++;
			}
		}

		// Pads the grid: 4 available powerplays add 2 placeholders; 6 or more add none.
		for(int i = powerPlaysCounter; i < minPowerplaysCount; i++) {
			Object.Instantiate(connector.powerplaySoonPrefab, connector.powerplaysContainer);
		}

		this.roomID = roomID;
		connector.playButton.onClick.AddListener(OnClickPlayButton);
		connector.closeButton.onClick.AddListener(OnCloseButton);
	}

	private void OnKickedOut(KickedOut msg) {
		Singleton<WindowManager>.Get.PopUntil<MainScreenWindow>();
	}

	/// <summary>
	/// Fills the first empty slot. If the id has no tile, finding an empty slot still ends the call
	/// without a change. When all slots are full, slot 0 is replaced: slots [5,2,7] and a selection
	/// of 3 unmark tile 5 and give [3,2,7].
	/// </summary>
	public void SelectPowerPlay(int id) {
		PowerplayToSelect claw = powerplays.Find(p => p.id == id);

		for(int i = 0; i < selectedPowerplays.Length; i++) {
			if(selectedPowerplays[i] == -1) {
				if(claw != null) {
					SetPowerPlaySelected(i, true, id, claw.ppImage.sprite);
					claw.isSelected = true;
					claw.SetSelected();
					GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.ppEquip);
				}

				return;
			}
		}

		PowerplayToSelect prevClaw = powerplays.Find(p => p.id == selectedPowerplays[0]);
		prevClaw.isSelected = false;
		prevClaw.SetSelected();
		claw.isSelected = true;
		claw.SetSelected();
		SetPowerPlaySelected(0, true, id, claw.ppImage.sprite);
		GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.ppEquip);
	}

	/// <summary>
	/// Clears every slot holding the id and finds its tile through the slot object's powerplayId,
	/// which SetPowerPlaySelected keeps equal to the array entry. The loop assumes the connector
	/// has as many slot objects as there are ids. The unequip sound plays even if no slot matched.
	/// </summary>
	public void UnselectPowerPlay(int id) {
		for(int i = 0; i < connector.selectedPowerplayObjects.Length; i++) {
			if(selectedPowerplays[i] == id) {
				PowerplayToSelect claw = powerplays.Find(p => p.id == connector.selectedPowerplayObjects[i].powerplayId);
				claw.isSelected = false;
				claw.SetSelected();
				SetPowerPlaySelected(i, false, -1);
			}
		}

		GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.ppUnequip);
	}

	/// <summary>
	/// Keeps the id array, the slot object's id and its visuals in step; an unselected slot gets id
	/// -1 and no icon.
	/// </summary>
	private void SetPowerPlaySelected(int index, bool isSelected, int id, Sprite icon = null) {
		connector.selectedPowerplayObjects[index].powerplayObject.SetActive(isSelected);
		connector.selectedPowerplayObjects[index].powerplayIcon.sprite = icon;
		selectedPowerplays[index] = id;
		connector.selectedPowerplayObjects[index].powerplayId = id;
	}

	/// <summary>
	/// Tiles and slots are locked before the ids are read, so the selection cannot change after it
	/// has been sent.
	/// </summary>
	public void OnClickPlayButton() {
		SelectedPowerplays m = new SelectedPowerplays();

		foreach(PowerplayToSelect pToSelect in powerplays) {
			pToSelect.interactable = false;
			pToSelect.button.interactable = false;
		}

		foreach(SelectedPowerplay selectedPowerplay in connector.selectedPowerplayObjects) {
			selectedPowerplay.interactable = false;
			selectedPowerplay.GetComponent<Button>().interactable = false;
		}

		foreach(int ppId in selectedPowerplays) {
			m.Powerplays.Add(ppId);
		}

		Singleton<Minigame>.Get.selectedPowerplays = selectedPowerplays;
		Singleton<WindowManager>.Get.SetBlendActivePop(false);
		connector.closeButton.transition = Selectable.Transition.ColorTint;
		connector.closeButton.interactable = false;
		connector.playButton.transition = Selectable.Transition.ColorTint;
		connector.playButton.interactable = false;
		Singleton<ConnectionHandler>.Get.SendNotification(m, true);
		Singleton<WindowManager>.Get.Pop<PowerPlaySelectionWindow>();
		Singleton<WindowManager>.Get.Push<MatchmakingWindow>().Start(roomID, isRematch);
	}

	public void OnCloseButton() {
		Singleton<WindowManager>.Get.Pop<PowerPlaySelectionWindow>();
	}

	public override void OnFinish() {
		ConnectionHandler connectionHandler = Singleton<ConnectionHandler>.Get;
		connectionHandler.UnregisterAllCallbacks(this);
	}

	public override void OnFreeze() {
	}

	public override void OnUnfreeze() {
	}

	public override void Update() {
	}
}
