/*
 * Shows one HUD alert that fades in by a fixed alpha step per frame, stays for alertLifetime
 * seconds of frame time, fades out by another per-frame step, then disposes itself, all driven by
 * one coroutine started from the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AlertObjectConnector : MonoBehaviour {
	public float fadeInStep;
	public float fadeOutStep;

	public CanvasGroup canvasGroup;
}

public class AlertObjectView : ViewBase<AlertObjectConnector> {
	private float displayingTime = 0;

	public AlertObjectView(float alertLifetime, RectTransform parent) : base("GUI/GameHUD/Alert", parent, ESortLayer.MAIN) {
		connector.StartCoroutine(AlertCoroutine(alertLifetime));
    }

	IEnumerator AlertCoroutine(float alertLifetime) {
		while (connector.canvasGroup.alpha < 1) {
			connector.canvasGroup.alpha += connector.fadeInStep;
			yield return null;
		}
        
		while (displayingTime < alertLifetime) {
			displayingTime += Time.deltaTime;
			yield return null;
		}

		while (connector.canvasGroup.alpha > 0) {
			connector.canvasGroup.alpha -= connector.fadeOutStep;
			yield return null;
		}

		// Reached only after alpha drops to zero or below, so the view is released when it is
		// fully transparent.
		Dispose();
	}
}
