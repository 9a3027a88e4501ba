/*
 * A selectable powerplay tile that tells a tap from a long press. Pointer down starts a 0.5 s hold
 * timer: releasing before it ends is a tap, and holding past it opens the info popup. A tap does
 * nothing when there are no charges. Otherwise, depending on IsFirstTap, it either toggles the
 * selection in the selection window or opens the info popup. While interactable is false, every
 * pointer event is ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PowerplayToSelect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
	[HideInInspector] public int id = -1;
	public Text chargesText;
	public Image ppImage;
	public Button button;
	public GameObject selectedBackground;
	public GameObject checkmark;
	public GameObject chargesObj;
	public GameObject noChargesObj;
	[HideInInspector] public bool isSelected;

	public bool interactable = true;
	private const float holdTime = 0.5f;
	private float holdingCounter;
	private bool hold;

	/// <summary>
	/// The label shows the charges passed in, but the charge and no-charge objects and the tint use
	/// the manager's current count. The tint is set after SetSelected, so a tile with zero charges
	/// gets the disabled colour.
	/// </summary>
	public void Init(int id, int charges) {
		PowerplayModel model = Singleton<Model>.Get.GetPowerPlay(id);
		Sprite icon = Resources.Load<Sprite>(model.icon);
		this.id = id;
		ppImage.sprite = icon;
		chargesText.text = charges.ToString();
		SetSelected();
		chargesObj.SetActive(GlobalManager.instance.powerPlayManager.GetChargesNum(id) > 0);
		noChargesObj.SetActive(GlobalManager.instance.powerPlayManager.GetChargesNum(id) == 0);
		ColorController cc = GlobalManager.instance.colorController;
		ppImage.color = GlobalManager.instance.powerPlayManager.GetChargesNum(id) == 0 ? cc.diasbledIconColor : cc.white;
	}

	public void SetSelected() {
		ColorController cc = GlobalManager.instance.colorController;
		selectedBackground.SetActive(isSelected);
		checkmark.SetActive(isSelected);
		ppImage.color = isSelected ? cc.darkenIcon : cc.white;
	}

	private void OnClick() {
		if(GlobalManager.instance.powerPlayManager.GetChargesNum(id) == 0) {
			return;
		}

		bool isfirst = GlobalManager.instance.powerPlayManager.IsFirstTap(id);

		if(isfirst) {
			PowerPlaySelectionWindow window = Singleton<WindowManager>.Get.GetWindow<PowerPlaySelectionWindow>();

			if(!isSelected) {
				window.SelectPowerPlay(id);
			} else {
				window.UnselectPowerPlay(id);
			}
		} else {
			PowerplayModel model = Singleton<Model>.Get.GetPowerPlay(id);
			Singleton<WindowManager>.Get.Push<PowerplayInfoPopupWindow>().Start(model);
		}
	}

	/// <summary>
	/// The loop ends when the hold is released or 0.5 s have passed. If the finger is still down,
	/// the popup opens and hold is cleared, so the pointer-up that follows does not also count as a
	/// tap.
	/// </summary>
	private IEnumerator TimeCoroutine() {
		holdingCounter = 0.0f;

		while(holdingCounter < holdTime && hold) {
			holdingCounter += Time.deltaTime;
			yield return null;
		}

		if(hold) {
			PowerplayModel model = Singleton<Model>.Get.GetPowerPlay(id);
			Singleton<WindowManager>.Get.Push<PowerplayInfoPopupWindow>().Start(model);
			hold = false;
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		if(!interactable) {
			return;
		}

		hold = true;
		StartCoroutine(TimeCoroutine());
	}

	public void OnPointerUp(PointerEventData eventData) {
		if(!interactable) {
			return;
		}

		if(hold) {
			OnClick();
		}

		hold = false;
	}

	/// <summary>
	/// Leaving the tile cancels the hold, so the press becomes neither a tap nor a popup.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData) {
		if(!interactable) {
			return;
		}

		hold = false;
	}
}
