/*
 * Supplies the top-to-bottom axis for BarrelScroll. Items stack downward from the content's top
 * using negative y offsets. The view height comes from screensContainerParent, so that field must
 * be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarrelScrollVertical : BarrelScroll
{
	protected override bool IsHorizontal
	{
		get {
			return false;
		}
	}

	protected override bool IsDraggedAtTheEdge
	{
		get
		{
			var scrollRect = GetComponent<ScrollRect>();
			return scrollRect.verticalNormalizedPosition > 1f + draggingEpsilon
				|| scrollRect.verticalNormalizedPosition < 0f - draggingEpsilon;
		}
	}

	public override float GetContainerOffset()
	{
		// Top-edge offset, which grows as the content scrolls up.
		return screensContainer.gameObject.GetComponent<RectTransform>().offsetMax.y;
	}

	protected override void SetContainerOffset(float offset)
	{
		var pos = screensContainer.gameObject.GetComponent<RectTransform>().anchoredPosition;
		// A negative target is clamped to 0, the top start position.
		pos.y = Mathf.Max(offset, 0f);

		screensContainer.gameObject.GetComponent<RectTransform>().anchoredPosition = pos;
	}

	protected override int GetContainerSize()
	{
		return (int)(screensContainer.gameObject.GetComponent<RectTransform>().sizeDelta.y);
	}

	protected override Vector2 GetScreenOffsetMin(int index, RectTransform rt)
	{
		// Item 2 with size 200 and padding 10 spans y -630 to -430, measured downward from its
		// anchors.
		return new Vector2(rt.offsetMin.x, -((index + 1) * (screenSize + padding)));
	}

	protected override Vector2 GetScreenOffsetMax(int index, RectTransform rt)
	{
		return new Vector2(rt.offsetMax.x, -(index * screenSize + (index + 1) * padding));
	}

	protected override Vector2 GetScreensContainerSizeVector()
	{
		return new Vector2(screensContainer.gameObject.GetComponent<RectTransform>().sizeDelta.x, (screenSize + padding) * screenCount + padding);
	}

	public override float GetScreenSize()
	{
		return screensContainer.GetChild(0).GetComponent<RectTransform>().sizeDelta.y;
	}

	public override void SetScrollRectTop()
	{
		// In a ScrollRect, a vertical normalized position of 1 is the top.
		GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
	}

	protected override float GetScrollViewSize()
	{
		return screensContainerParent.GetComponent<RectTransform>().sizeDelta.y;
	}

	protected override float GetChildPrefabSize()
	{
		return elementPrefab.GetComponent<RectTransform>().sizeDelta.y;
	}
}
