using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the fish along a cubic Bezier curve, facing the way it goes.
/// </summary>
public class FishBezierMover : MonoBehaviour
{
    /// <summary>
    /// The curve runs from the current position to end; startTangent is relative to the start,
    /// endControl is the control point beside the end. onEnd runs once the fish is there.
    /// </summary>
    public void MoveToInTimeBezier(Vector3 end, Vector3 endControl, Vector3 startTangent, float time, Action onEnd)
    {
        Vector3 start = transform.position;
        StartCoroutine(MoveCo(start, start + startTangent, endControl, end, time, onEnd));
    }

    private IEnumerator MoveCo(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float time, Action onEnd)
    {
        for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
        {
            float t = elapsed / time;
            float u = 1f - t;
            Vector3 position = u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
            if (position != transform.position)
            {
                transform.rotation = Quaternion.LookRotation(position - transform.position);
            }
            transform.position = position;
            yield return null;
        }
        transform.position = p3;
        onEnd();
    }
}
