/*
 * Keeps a UI element over a fish silhouette. After Init, each Update maps the silhouette's
 * target-helper center through the main camera, with the offset applied, onto the first Canvas
 * found, and moves there. Reset stops the following.
 */
using UnityEngine;

public class UIFollowFishSilhouette : MonoBehaviour
{
    private FishSilhouette target;
    private Canvas canvas;
    private Vector2 offset;

    public void Init(FishSilhouette target, Vector2 offset)
    {
        this.target = target;

        canvas = FindObjectOfType<Canvas>();
        this.offset = offset;
    }

    public void Reset()
    {
        target = null;
    }

    public void Update()
    {
        if (target)
        {
            Vector3 position = GuiUtils.WorldToCanvasPosition(target.GetTargetHelperCenter(), Camera.main, offset);
            transform.position = canvas.transform.TransformPoint(position);
        }
    }
}
