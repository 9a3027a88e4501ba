/*
 * Shows a points popup: it sets colour and place text, waits, counts the number down to zero, then
 * destroys its own object. onStartAnimation fires when the countdown begins.
 */
using System;
using Gameplay.Player;
using UnityEngine;
using UnityEngine.UI;

public class PointsController : MonoBehaviour
{
	public Text  pointsText;
	public Text  placeText;
	public float animationDelay    = 1f;
	public float animationDuration = .5f;

	public void Show(int    points,
	                 string place,
	                 Color  color,
	                 Action onStartAnimation = null)
	{
		// The text is hidden but the coroutine still runs; with zero or negative points the loop
		// is skipped and the object is destroyed after the delay.
		if (points <= 0)
		{
			pointsText.gameObject.SetActive(false);
		}

		pointsText.color = placeText.color = color;
		placeText.text                     = place;

		StartCoroutine(WaitAndAnimatePoints(points, onStartAnimation));
	}

	private System.Collections.IEnumerator WaitAndAnimatePoints(int    points,
	                                                            Action onStartAnimation)
	{
		pointsText.text = $"+{points}";

		yield return new WaitForSeconds(animationDelay);

		onStartAnimation?.Invoke();

		// For example, a duration of 0.5 with 10 points gives 0.05 s per step. The first wait uses
		// scaled time, but the steps use real time, so timeScale affects the delay and not the
		// countdown.
		float stepDelay = animationDuration / points;
		while (points > 0)
		{
			points--;
			pointsText.text = $"+{points}";
			yield return new WaitForSecondsRealtime(stepDelay);
		}

		Destroy(gameObject);
	}
}
