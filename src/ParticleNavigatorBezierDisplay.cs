#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[ExecuteInEditMode]
public class ParticleNavigatorBezierDisplay : MonoBehaviour
{
	public ParticleNavigator navigator;

	private BezierCurve curve;

	private void Start()
	{
		curve = gameObject.GetComponent<BezierCurve>();
		if (curve == null)
		{
			curve = gameObject.AddComponent<BezierCurve>();
			var point = curve.AddPointAt(navigator.transform.position);
			point.handleStyle = BezierPoint.HandleStyle.Broken;
			point.handle1 = Vector3.zero;
			point.handle2 = navigator.middle.position - curve.points[0].position;
			point = curve.AddPointAt(navigator.destination.position);
			point.handleStyle = BezierPoint.HandleStyle.Broken;
			point.handle1 = navigator.middle2.position - curve.points[1].position;
			point.handle2 = Vector3.zero;
		}
	}

	private void Update()
	{
		if (curve != null)
		{
			curve.points[0].handle1 = Vector3.zero;
			curve.points[0].handle2 = navigator.middle.position - curve.points[0].position;
			curve.points[1].position = navigator.destination.position;
			curve.points[1].handle1 = navigator.middle2.position - curve.points[1].position;
			curve.points[1].handle2 = Vector3.zero;
		}
	}
}
