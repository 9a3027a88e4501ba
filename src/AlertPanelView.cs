/*
 * Keeps one alert panel, rebuilt on demand, and spaces its alerts apart in time. Each ShowAlert
 * call starts a coroutine that queues its text and waits while the shared wait flag is set. It
 * then spawns an AlertObjectView under the panel and holds the flag for alertsInterval seconds so
 * the next alert waits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AlertPanelConnector : MonoBehaviour {
	public RectTransform alertPanel;
}

public class AlertPanelView : ViewBase<AlertPanelConnector> {
	public static AlertPanelView instance;

	public static AlertPanelView Get {
		get {
			// A new panel is created when none is cached or when the cached one's view is null.
			if (instance == null || instance.view == null) {
				instance = new AlertPanelView();
			}
			return instance;
		}
	}

	private float alertsInterval = 0.7f;
	private bool wait = false;
	private Queue<string> queuedAlerts = new Queue<string>();

	public AlertPanelView() : base("GUI/GameHUD/AlertPanel", ESortLayer.ALERT) {
	}

	IEnumerator StartShowingAlert(string text, float alertLifetime, Color? color = null) {
		queuedAlerts.Enqueue(text);

		float time = alertsInterval;

		while (wait) {
			yield return null;
		}

		AlertObjectView alert = new AlertObjectView(alertLifetime, connector.alertPanel);
		alert.connector.GetComponent<Text>().text = queuedAlerts.Dequeue();
		alert.connector.GetComponent<Text>().color = color == null ? Color.white : (Color) color;

		while (time > 0) {
			wait = true;
			time -= Time.deltaTime;
			yield return null;
		}
		wait = false;
	}

	public void ShowAlert(string text, float alertLifetime, Color? color = null) {
		connector.StartCoroutine(StartShowingAlert(text, alertLifetime, color));
	}
}
