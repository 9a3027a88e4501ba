/*
 * Sets the label and turns the animator's Visible flag on for duration seconds, then off again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EnemyTooltip : MonoBehaviour {
	public Text label;
	public Animator animator;

	public void Show(string text, float duration) {
		StartCoroutine(ShowCo(text, duration));
	}

	IEnumerator ShowCo(string text, float duration) {
		animator.SetBool("Visible", true);
		label.text = text;
		yield return new WaitForSeconds(duration);
		animator.SetBool("Visible", false);
	}
}
