/*
 * Evaluates a cubic Bezier curve at t from its four control points.
 */
using UnityEngine;

public static class BezierCurveUtils
{
    public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        // These are the Bernstein weights; at t = 0.5 they are 1/8, 3/8, 3/8, 1/8, and t = 0 gives
        // p0.
        Vector3 p = uuu * p0;
        p += 3 * uu * t * p1;
        p += 3 * u * tt * p2;
        p += ttt * p3;

        return p;
    }
}
