// Stand-in for the Bezier curve asset (see README): a curve made of point objects, each with two handles.
using System.Collections.Generic;
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
	public List<BezierPoint> points = new List<BezierPoint>();

	/// <summary>
	/// Adds a point as a new child object at the given world position.
	/// </summary>
	public BezierPoint AddPointAt(Vector3 position)
	{
		GameObject pointObject = new GameObject("Point " + points.Count);
		pointObject.transform.parent = transform;
		pointObject.transform.position = position;
		BezierPoint point = pointObject.AddComponent<BezierPoint>();
		points.Add(point);
		return point;
	}
}
