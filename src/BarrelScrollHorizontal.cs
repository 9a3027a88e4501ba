/*
 * Supplies the left-to-right axis for BarrelScroll. Item positions, content width and offset all
 * use x, while the y values of the content and slots are kept as they are. The scroll start is
 * normalized position 0.
 */
using UnityEngine;
using UnityEngine.UI;

internal class BarrelScrollHorizontal : BarrelScroll
{
	protected override bool IsHorizontal
	{
		get
		{
			return true;
		}
	}

	protected override bool IsDraggedAtTheEdge
	{
		get
		{
			// True when the content is pulled past either end by more than draggingEpsilon of
			// normalized position.
			return GetComponent<ScrollRect>().horizontalNormalizedPosition > 1f + draggingEpsilon
				|| GetComponent<ScrollRect>().horizontalNormalizedPosition < 0f - draggingEpsilon;
		}
	}

	protected override int GetContainerSize()
	{
		return (int)(screensContainer.gameObject.GetComponent<RectTransform>().sizeDelta.x);
	}

	protected override Vector2 GetScreensContainerSizeVector()
	{
		// The width holds every item plus padding on both sides: 20 items of 200 with padding 10
		// give 210 * 20 + 10 = 4210.
		return new Vector2((screenSize + padding) * screenCount + padding, screensContainer.gameObject.GetComponent<RectTransform>().sizeDelta.y);
	}

	public override float GetContainerOffset()
	{
		return screensContainer.gameObject.GetComponent<RectTransform>().offsetMin.x;
	}

	protected override void SetContainerOffset(float offset)
	{
		var pos = screensContainer.gameObject.GetComponent<RectTransform>().anchoredPosition;
		// Shifts the local anchored position so that offsetMin.x, which the offset is read from,
		// becomes the requested offset while the size is kept.
		pos.x += offset - GetContainerOffset();

		screensContainer.gameObject.GetComponent<RectTransform>().anchoredPosition = pos;
	}

	public override float GetScreenSize()
	{
		// Width of the first slot, so the container needs at least one child.
		return screensContainer.GetChild(0).GetComponent<RectTransform>().sizeDelta.x;
	}

	protected override Vector2 GetScreenOffsetMin(int index, RectTransform rt)
	{
		// Item 2 with size 200 and padding 10 spans x 430 to 630 from its anchors, leaving the
		// padding before each item.
		return new Vector2(index * screenSize + (index + 1) * padding, rt.offsetMin.y);
	}

	protected override Vector2 GetScreenOffsetMax(int index, RectTransform rt)
	{
		return new Vector2((index + 1) * (screenSize + padding), rt.offsetMax.y);
	}

	public override void SetScrollRectTop()
	{
		GetComponent<ScrollRect>().horizontalNormalizedPosition = 0f;
	}

	protected override float GetScrollViewSize()
	{
		return GetComponent<RectTransform>().sizeDelta.x;
	}

	protected override float GetChildPrefabSize()
	{
		return elementPrefab.GetComponent<RectTransform>().sizeDelta.x;
	}
}
