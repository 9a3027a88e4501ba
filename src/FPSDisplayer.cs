/*
 * Counts frames and shows the rounded frames per second once a second has passed; Get builds a new
 * instance when none exists or its view is null.
 */
using UnityEngine;

public class FPSDisplayer : ViewBase<FPSDisplayerConnector>
{

	private static FPSDisplayer instance;
	public static FPSDisplayer Get
	{
		get
		{
			if (instance == null || instance.view == null) instance = new FPSDisplayer();
			return instance;
		}
	}

	private float FPS;
	private float roundFPS;
	private float timePassed;

	public FPSDisplayer() : base("GUI/Debug/FPSDisplayer", ESortLayer.DEBUG)
	{
	}

	public void Update()
	{
		FPS++;
		timePassed += Time.deltaTime;

		if (timePassed >= 1.0f)
		{
			FPS = FPS / timePassed;
			roundFPS = Mathf.Round(FPS);
			connector.text.text = roundFPS.ToString();
			// Subtracting one second keeps the overshoot, e.g. 1.02 s leaves 0.02 s toward the
			// next reading.
			timePassed--;
			FPS = 0;
		}
	}
}
