/*
 * Base for a clickable chest slot. Subclasses provide NextChest, Refresh and UpdateRemainingTime,
 * and a negative timeToNextChest makes NeedsRefresh report true.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Dorvoro.Mango.Pvp.Messages;

public abstract class ChestSlot : MonoBehaviour {
	public Button button;
	protected float timeToNextChest = 0f;

	public abstract Chest NextChest {
		get;
	}

	public virtual bool NeedsRefresh() {
		return timeToNextChest < 0f;
	}

	public virtual void OnClick() {
		// With a chest present, a click opens ChestOpeningWindow with server notification; a null
		// chest does nothing.
		if (NextChest != null) {
			WindowManager.Get.Push<ChestOpeningWindow>().Start(NextChest, 0.1f, false, true);
		}
	}

	public abstract void Refresh();
	public abstract void UpdateRemainingTime();

	/// <summary>
	/// Overrides must call base.Start, or the button never gets its click handler.
	/// </summary>
	public virtual void Start() {
		button.onClick.AddListener(OnClick);
	}
}
