/*
 * Shows a text notification, optionally timed: ShowNotification waits delay seconds, shows the
 * label, waits time seconds and hides it. With an Animator, the Visible bool and the speed drive
 * the transition; without one, the object is simply activated or deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotificationDisplayer : MonoBehaviour
{
	public Text text;

	public Animator animator;

	public void ShowNotification(string label, float time, float delay = 0, Color? color = null, float speedMultiplicator = 1f)
	{
		StartCoroutine(ShowNotificationCo(label, time, delay, color, speedMultiplicator));
	}

	public void Show(string label, Color? color = null, float speedMultiplicator = 1f)
	{
		text.text = label;
		if (animator != null)
		{
			animator.speed = speedMultiplicator;
		}
		// A null colour keeps the text's current colour.
		if (color != null)
		{
			text.color = color.Value;
		}
		if (animator != null)
		{
			animator.SetBool("Visible", true);
		}
		else
		{
			gameObject.SetActive(true);
		}
		// Moving it last among its siblings makes it draw over them in the UI.
		transform.SetAsLastSibling();
	}

	public void Hide()
	{
		if (animator != null)
		{
			animator.SetBool("Visible", false);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	private IEnumerator ShowNotificationCo(string label, float time, float delay, Color? color, float speedMultiplicator = 1f)
	{
		yield return new WaitForSeconds(delay);

		Show(label, color, speedMultiplicator);

		yield return new WaitForSeconds(time);

		Hide();
	}

	private void ForceHide()
	{
		StopAllCoroutines();
		animator.SetBool("Visible", false);
	}
}
