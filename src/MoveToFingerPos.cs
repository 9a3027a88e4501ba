using UnityEngine;

public class MoveToFingerPos : MonoBehaviour {

	// Update is called once per frame
	void Update ()
	{
		// This uses only the first touch. The screen-pixel position suits a UI object on a
		// screen-space canvas.
		if (Input.touchCount > 0)
		{
			transform.position = Input.GetTouch(0).position;
		}
	}
}
