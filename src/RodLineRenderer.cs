/*
 * Draws a polyline as a chain of stretched prefab pieces, one piece per segment between
 * consecutive points. Awake sizes the pool of pieces from RodLineElements' part count, and setting
 * MaxElements later grows or shrinks the pool while keeping the existing pieces. ReflectShape
 * stores the camera, then places, rotates and scales one piece per segment and turns on exactly
 * the pieces it used. Hide and Show switch those pieces and a flag; while the flag is off,
 * ReflectShape draws nothing.
 */
using UnityEngine;

public class RodLineRenderer : MonoBehaviour
{
    protected readonly string TAG = "RodLineRenderer";

    // private members
    private const float MIN_EPSILON = 0.0001f;

    /// <summary>
    /// Pool of pieces; index i draws the segment from point i to point i + 1.
    /// </summary>
    private GameObject[] cylinders = new GameObject[0];
    /// <summary>
    /// How many leading pieces the last draw used. Hide and Show touch only these.
    /// </summary>
    private int numberOfActiveCylinders;
    private bool shown = true;
    private RodLineElements lineElements;
    protected int maxElements;
    private Camera fisheryCamera;       // screen camera


    // private methods
    private void Awake() 
    {
        lineElements = GetComponent<RodLineElements>();
        maxElements = lineElements.NumberOfLineParts;
        OnMaxElementsChange();
    }

    // internal methods
    public int MaxElements 
    {
        set 
        {
            if (value != maxElements) 
            {
                maxElements = value;
                OnMaxElementsChange();
            } 
        }
    }

    public void ReflectShape(Vector3[] points, int numberOfPoints, Camera fisheryCamera)
    {
        this.fisheryCamera = fisheryCamera;
        DrawShape(points, numberOfPoints);
    }

    public void Hide() 
    {
        for (int i = 0; i < numberOfActiveCylinders; i++) 
        {
            cylinders[i].SetActive(false);
        }
        shown = false;
    }

    public void Show() 
    {
        for (int i = 0; i < numberOfActiveCylinders; i++) 
        {
            cylinders[i].SetActive(true);
        }
        shown = true;
    }


    private void OnMaxElementsChange() 
    {
        if (cylinders.Length != maxElements) 
        {
            GameObject[] newCylinders = new GameObject[maxElements];
            int i = 0;
            // Keeps existing pieces up to the new size, creates the rest from the prefab as
            // children, and destroys the surplus.
            for (; i < cylinders.Length && i < maxElements; i++) 
            {
                newCylinders[i] = cylinders[i];
            }
            for (; i < maxElements; i++) 
            {
                GameObject cylinder = Instantiate(lineElements.PartPrefab);
                cylinder.transform.SetParent(transform);
                newCylinders[i] = cylinder;
            }

            for (int j = maxElements; j < cylinders.Length; j++) 
            {
                Destroy(cylinders[j]);
            }
            // Keeps the active count within the new pool size.
            numberOfActiveCylinders = Mathf.Min(numberOfActiveCylinders, maxElements);
            cylinders = newCylinders;
        }
    }

    private void DrawShape(Vector3[] points, int numberOfPoints) 
    {
        if (shown) 
        {
            int i = 1;
            for (; i < numberOfPoints; i++)
            {
                Vector3 sizes = points[i] - points[i-1];
                Vector3 position = points[i-1] + sizes / 2f;
                float scaleXZ = GetLineWidth(position);

                // The Y scale is half the segment length, so a mesh spanning 2 units along its
                // local Y reaches from one point to the next. X and Z set the thickness.
                Vector3 scale = new Vector3(scaleXZ, sizes.magnitude / 2f, scaleXZ);

                GameObject cylinder = cylinders[i-1];
                cylinder.transform.position = position;
                // LookRotation points local Z along the segment, and the 90-degree turn about X
                // brings local Y onto it.
                cylinder.transform.rotation = Quaternion.LookRotation(points[i] - points[i-1]) * Quaternion.Euler(90f, 0f, 0f);
                cylinder.transform.localScale = scale;
            }
            i -= 1;
            // numberOfPoints - 1 must not exceed the pool size, or the loops index past the array.
            numberOfActiveCylinders = Mathf.Max(0, numberOfPoints - 1);
            for (i = 0; i + 1 < numberOfPoints; i++) 
            {
                cylinders[i].SetActive(true);
            }
            for (i = Mathf.Max(0, numberOfPoints - 1); i < cylinders.Length; i++) 
            {
                cylinders[i].SetActive(false);
            }
        }
    }

    private float GetLineWidth(Vector3 position)
    {
        // Example: a width of 0.0001, impact 0.5 and distance 11 give 0.0001 * (1 + 10 * 0.5) =
        // 0.0006; an impact of 1 keeps 0.0001 at any distance.
        float linePartWidth = lineElements.LineWidth * (1f + ((position - fisheryCamera.transform.position).magnitude - 1f) * (1f - lineElements.PerspectiveImpact));
        
        if (lineElements.MinWidthInPixels > 0f) {
            Vector3 screenPosition = fisheryCamera.WorldToScreenPoint(position);
            // World size of MinWidthInPixels screen pixels at this point's depth, found by
            // shifting the screen point sideways and mapping it back to the world.
            float minWidthToSet = (fisheryCamera.ScreenToWorldPoint(screenPosition + new Vector3(lineElements.MinWidthInPixels, 0f, 0f)) - position).magnitude;
            linePartWidth = Mathf.Max(
                linePartWidth, 
                    minWidthToSet);
        }
        return linePartWidth;
    }
}
