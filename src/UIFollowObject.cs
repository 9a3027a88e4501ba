/*
 * Moves a UI element to track a target each frame. A GameObject target comes first: a target with
 * a RectTransform is copied directly and then shifted by the offset in anchored space, and any
 * other target is projected onto the canvas through the main camera. Without one, the fixed world
 * position from Init(Vector3) is projected instead, once Start has found a canvas.
 */
using UnityEngine;

public class UIFollowObject : MonoBehaviour
{
	public GameObject target;
	public Vector2 offset;
	private Vector3 targetPosition;

	private Canvas canvas;
	private bool is2D;


	public void Start()
	{
		canvas = FindObjectOfType<Canvas>();

		if (target != null)
			is2D = target.GetComponent<RectTransform>() != null;
	}

    public void Init(GameObject target, Vector2 offset)
    {
        this.target = target;
        this.offset = offset;
        is2D = target.GetComponent<RectTransform>() != null;
    }

	public void Init(Vector3 target, Vector2 offset)
	{
		// Leaves any GameObject target in place, and that target still comes first in Update.
		targetPosition = target;
		this.offset = offset;
	}

	public void Update()
	{
		if (target != null)
		{
			if (is2D)
			{
                transform.position = target.transform.position;
                transform.GetComponent<RectTransform>().anchoredPosition += offset;
			}
			else
			{
				Vector3 position = GuiUtils.WorldToCanvasPosition(target.transform.position, Camera.main, offset);
				transform.position = canvas.transform.TransformPoint(position);
			}
		}
		else if (canvas != null)
		{
			Vector3 position = GuiUtils.WorldToCanvasPosition(targetPosition, Camera.main, offset);
			transform.position = canvas.transform.TransformPoint(position);
		}
	}
}
