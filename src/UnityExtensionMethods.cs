using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class UnityExtensionMethods
{
    /// <summary>
    /// A screen position in the canvas units of the scaler's canvas.
    /// </summary>
    public static Vector3 GetVirtualPosition(this CanvasScaler scaler, Vector3 screenPosition)
    {
        return screenPosition / scaler.GetComponent<Canvas>().scaleFactor;
    }

    /// <summary>
    /// The descendant of that name, nearest levels first; null when there is none.
    /// </summary>
    public static Transform FindChildRecursively(this Transform parent, string name)
    {
        Transform child = parent.Find(name);
        if (child != null)
            return child;

        foreach (Transform t in parent)
        {
            child = t.FindChildRecursively(name);
            if (child != null)
                return child;
        }
        return null;
    }

    public static GameObject GetChildRecursively(this GameObject parent, string name)
    {
        Transform child = parent.transform.FindChildRecursively(name);
        return child != null ? child.gameObject : null;
    }

    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetLayerRecursively(layer);
        }
    }

    /// <summary>
    /// Where value lies along the line from a to b: 0 at a, 1 at b.
    /// </summary>
    public static float InverseLerp(this Vector3 value, Vector3 a, Vector3 b)
    {
        Vector3 ab = b - a;
        return Vector3.Dot(value - a, ab) / ab.sqrMagnitude;
    }

    public static void DestroyChildren(this Transform parent)
    {
        foreach (Transform child in parent)
        {
            Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Replaces every listener with this one.
    /// </summary>
    public static void SetListener(this UnityEvent unityEvent, UnityAction call)
    {
        unityEvent.RemoveAllListeners();
        unityEvent.AddListener(call);
    }
}
