// Stand-in for the Bezier curve asset (see README): a curve point; its handles are offsets from it, mirrored while connected.
using UnityEngine;

public class BezierPoint : MonoBehaviour
{
	public enum HandleStyle
	{
		Connected,
		Broken
	}

	public HandleStyle handleStyle;
	Vector3 _handle1;
	Vector3 _handle2;

	public Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Vector3 handle1
	{
		get { return _handle1; }
		set
		{
			_handle1 = value;
			if (handleStyle == HandleStyle.Connected)
				_handle2 = -value;
		}
	}

	public Vector3 handle2
	{
		get { return _handle2; }
		set
		{
			_handle2 = value;
			if (handleStyle == HandleStyle.Connected)
				_handle1 = -value;
		}
	}
}
