using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A horizontal scroll of equal pages that snaps to the target page.
/// </summary>
public class SnappingScroll : MonoBehaviour
{
    public ScrollRect scroll;
    public float snapSpeed = 10f;

    /// <summary>
    /// The normalized scroll position of each page, one step apart.
    /// </summary>
    [HideInInspector]
    public float[] points = new float[0];
    [HideInInspector]
    public float stepSize;
    [HideInInspector]
    public int target;

    private bool snapping;

    public void Init(int start, int count)
    {
        points = new float[count];
        stepSize = count > 1 ? 1f / (count - 1) : 0f;
        for (int i = 0; i < count; i++)
        {
            points[i] = i * stepSize;
        }
        target = start;
        Refresh();
    }

    /// <summary>
    /// Puts the scroll on the target page at once.
    /// </summary>
    public void Refresh()
    {
        snapping = false;
        scroll.StopMovement();
        scroll.horizontalNormalizedPosition = points[target];
    }

    /// <summary>
    /// Snaps to the page nearest to where the drag left the scroll.
    /// </summary>
    public void DragEnd()
    {
        float position = scroll.horizontalNormalizedPosition;
        int nearest = 0;
        for (int i = 1; i < points.Length; i++)
        {
            if (Mathf.Abs(points[i] - position) < Mathf.Abs(points[nearest] - position))
            {
                nearest = i;
            }
        }
        goToTargetH(nearest);
    }

    public void goToTargetH(int target)
    {
        this.target = target;
        scroll.StopMovement();
        snapping = true;
    }

    private void Update()
    {
        if (!snapping)
        {
            return;
        }

        float position = Mathf.Lerp(scroll.horizontalNormalizedPosition, points[target], snapSpeed * Time.deltaTime);
        if (Mathf.Abs(position - points[target]) < 0.001f)
        {
            position = points[target];
            snapping = false;
        }
        scroll.horizontalNormalizedPosition = position;
    }
}
