/*
 * Shows a long list with a few reused prefab slots inside a ScrollRect. Init sizes the content to
 * hold every item and creates only as many slots as the view needs. Update then turns the scroll
 * offset into the index of the first visible item. When that index changes, UpdateSlots moves the
 * slots to their item positions and calls OnPositionChanged with each item's index. Subclasses
 * supply the scroll axis through the abstract members. Refresh re-sizes the content for a new
 * count but keeps the slot count set by Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public abstract class BarrelScroll : MonoBehaviour
{
	public Transform screensContainer;

	public GameObject screensContainerParent;

	protected int containerSize;
	public int screens;
	protected float screenSize;

	/// <summary>
	/// Index of the first item the slots were last laid out for; Update compares against it so
	/// layout runs only when this changes.
	/// </summary>
	protected int currentScreen = 0;

	/// <summary>
	/// Tolerance so that an offset just short of an item boundary counts as reaching it.
	/// </summary>
	private const float EPSILON = 0.01f;

	protected int screenCount;

	/// <summary>
	/// One handler per slot, in the same order as the container's children; UpdateSlots uses one
	/// index for both lists.
	/// </summary>
	private List<IBarrelChanged> elements;

	public GameObject elementPrefab;

	public float padding;

	public bool setBackToBeginingAferRefresh = true;

	protected abstract bool IsHorizontal { get; }

	private bool initialized;

	[Range(0f, 0.5f)]
	public float draggingEpsilon = 0.1f;

	protected abstract bool IsDraggedAtTheEdge { get; }

	public abstract float GetContainerOffset();

	protected abstract void SetContainerOffset(float offset);

	public abstract float GetScreenSize();

	protected abstract Vector2 GetScreensContainerSizeVector();

	protected abstract int GetContainerSize();

	protected abstract Vector2 GetScreenOffsetMin(int index, RectTransform rt);

	protected abstract Vector2 GetScreenOffsetMax(int index, RectTransform rt);

	public abstract void SetScrollRectTop();

	protected abstract float GetScrollViewSize();

	protected abstract float GetChildPrefabSize();

	public void Init(int dataCount, int additionalScreens = 0)
	{
		// An empty list leaves the component uninitialized, so Update stays idle and no slots are
		// created.
		if (dataCount == 0)
		{
			return;
		}

		screenCount = dataCount;

		screensContainer = gameObject.GetComponent<ScrollRect>().content;

		// Slots needed to fill the view, plus one for a partly shown item. With view 1000, padding
		// 10 and prefab 200 this gives ceil(990 / 210) + 1 = 6.
		int neededScreens = Mathf.Max(1, Mathf.CeilToInt((GetScrollViewSize() - padding) / (GetChildPrefabSize() + padding)) + 1);

		for (int i = 0; i < Mathf.Min(screenCount, neededScreens); i++)
		{
			var newScreen = Instantiate(elementPrefab, screensContainer);
			newScreen.transform.SetAsFirstSibling();
		}

		// Inactive objects are included so hidden slots keep their handler and the list stays
		// aligned with child order.
		elements = new List<IBarrelChanged>(GetComponentsInChildren<IBarrelChanged>(true));

		gameObject.GetComponent<ScrollRect>().vertical = !IsHorizontal;
		gameObject.GetComponent<ScrollRect>().horizontal = IsHorizontal;

		screens = Mathf.Min(screenCount, neededScreens);

		// Order matters here. The size vector reads screenSize and screenCount, and containerSize
		// is read back from the size that was just set.
		screenSize = GetScreenSize();
		screensContainer.gameObject.GetComponent<RectTransform>().sizeDelta = GetScreensContainerSizeVector();

		containerSize = GetContainerSize();

		UpdateSlots(currentScreen);

		initialized = true;
	}

	public void Uninitialize()
	{
		if (!initialized) return;

		initialized = false;
		currentScreen = 0;

		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// runs.
		for (int i = 0; i < screensContainer.childCount; ++i)
		{
			Destroy(screensContainer.GetChild(i).gameObject);
		}
	}

	private void Update()
	{
		if (!initialized) return;

		if (IsDraggedAtTheEdge)
		{
			return;
		}

		// If the slot size changes, for example after a layout resize, the content is rebuilt
		// through Refresh with the same count.
		if (screenSize != GetScreenSize())
		{
			Refresh(screenCount);
			return;
		}

		var currentScreen = CurrentScreen();

		// Example: 2.993 + 0.01 floors to 3, so a float error just below a boundary still advances
		// the window.
		var next = Mathf.FloorToInt(currentScreen + EPSILON);

		if (next != this.currentScreen)
		{
			UpdateSlots(next);
		}
	}

	/// <summary>
	/// Rescales the content for dataCount items and lays out the slots again without creating or
	/// destroying any. Surplus slots are hidden; with more items than slots they are recycled.
	/// </summary>
	public void Refresh(int dataCount)
	{
		screenCount = dataCount;

		screenSize = GetScreenSize();

		containerSize = GetContainerSize();

		screensContainer.gameObject.GetComponent<RectTransform>().sizeDelta = GetScreensContainerSizeVector();

		if (setBackToBeginingAferRefresh)
		{
			SetScrollRectTop();
		}

		UpdateSlots(Mathf.FloorToInt(CurrentScreen() + EPSILON));
	}

	/// <summary>
	/// Maps the content offset to a fractional item index. With 20 items of 200 and padding 10,
	/// containerSize is 4210, so offset 630 gives 630 / 4210 * 20 = 2.99.
	/// </summary>
	private float CurrentScreen()
	{
		float offset = Mathf.Abs(GetContainerOffset());
		// Clamping keeps the result above 0 and below screenCount, so the floored index stays
		// inside the data.
		offset = Mathf.Clamp(offset, 1, containerSize - 1);

		return (offset / containerSize) * screenCount;
	}

	public void SetCurrentScreen(int screen)
	{
		SetContainerOffset(screen * (GetScreenSize() + padding));
	}

	/// <summary>
	/// Puts the centre of the given item at the centre of the view. Item 5, size 200, padding 10
	/// and view 1000 give 5.5 * 210 - 500 = 655. Slots are laid out at once rather than on the next
	/// Update.
	/// </summary>
	public void SetMiddleScreen(float screen)
	{
		SetContainerOffset((screen + 0.5f) * (GetScreenSize() + padding) - GetScrollViewSize() / 2f);

		UpdateSlots(Mathf.FloorToInt(CurrentScreen() + EPSILON));
	}

	public void SetMiddleScreen(int screen)
	{
		SetContainerOffset((screen + 0.5f) * (GetScreenSize() + padding) - GetScrollViewSize() / 2f);

		UpdateSlots(Mathf.FloorToInt(CurrentScreen() + EPSILON));
	}

	private void UpdateSlots(int current)
	{
		currentScreen = current;

		// More items than slots: the slots act as a ring and show a window of consecutive items
		// starting at current.
		if (screenCount > screens)
		{
			int currentSlot = currentScreen % screens;

			// The window's first item goes into the slot before current % screens, wrapping to the
			// last slot; at index 0 it goes into slot 0.
			int first = currentSlot - 1;

			if (currentScreen == 0)
			{
				first = 0;
			}
			if (first < 0)
			{
				first = screens - 1;
			}

			int elementStartIndex = currentScreen;

			// Near the end the window shifts back so it ends on the last item. With 20 items, 6
			// slots and current 17, overflow is 3, the start item is 14 and the first slot is 5 -
			// 3 = 2, so slots 2, 3, 4, 5, 0, 1 show items 14 to 19.
			if (currentScreen + screens > screenCount)
			{
				int lastElementIndentation = (currentScreen + screens) - screenCount;
				first = currentSlot - lastElementIndentation;

				if (first < 0)
				{
					first = screens + first;
				}

				elementStartIndex = currentScreen - lastElementIndentation;
			}

			for (int i = 0; i < screens; i++)
			{
				int slotIndex = (first + i) % screens;
				var slot = screensContainer.GetChild(slotIndex);

				slot.gameObject.SetActive(true);

				var rt = slot.GetComponent<RectTransform>();

				rt.offsetMin = GetScreenOffsetMin(elementStartIndex + i, rt);
				rt.offsetMax = GetScreenOffsetMax(elementStartIndex + i, rt);

				// Each slot is moved to its item's position, and its handler is told which item
				// index it now shows.
				elements[slotIndex].OnPositionChanged(elementStartIndex + i);
			}
		}
		else
		{
			int i = 0;
			for (; i < screenCount; i++)
			{
				var slot = screensContainer.GetChild(i);

				slot.gameObject.SetActive(true);

				var rt = slot.GetComponent<RectTransform>();

				rt.offsetMin = GetScreenOffsetMin(i, rt);
				rt.offsetMax = GetScreenOffsetMax(i, rt);

				elements[i].OnPositionChanged(i);
			}

			// Slots beyond the item count are hidden; this can happen after Refresh with a smaller
			// count.
			for (; i < screens; ++i)
			{
				var slot = screensContainer.GetChild(i);

				slot.gameObject.SetActive(false);
			}
		}
	}
}
