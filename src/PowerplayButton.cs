/*
 * A powerplay button used during a match. Init gives each image its own material copy, so
 * grayscale changes affect only this button. It wires a click for the player's own powerplay,
 * while an enemy button keeps its icon hidden until OnEnemyPowerplay shows it. A click passes the
 * model to PowerplayManager and removes its listener, so each button fires once; PowerplayCounter
 * fills the progress image over a given time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PowerplayButton : MonoBehaviour {
	public Image powerplayIcon;
	public Button button;
	[HideInInspector] public bool isEnemy;
	public PowerplayModel model;
	public Sprite usedIcon;
	public Sprite enemyIcon;
	public GameObject progressBar;
	public Image progress;
	public Image powerplayBackground;

	/// <summary>
	/// false greys out the icon and background and disables the button; true restores them. The
	/// progress bar is hidden either way.
	/// </summary>
	public bool Visible {
		set {
			button.interactable = value;
			powerplayIcon.material.SetFloat("_GrayScale", value ? 0 : 1);
			powerplayBackground.material.SetFloat("_GrayScale", value ? 0 : 1);
			progressBar.SetActive(false);
		}
	}

	public void Init(int id, bool isEnemy) {
		this.isEnemy = isEnemy;
		model = Singleton<Model>.Get.GetPowerPlay(id);
		progressBar.SetActive(false);
		powerplayIcon.material = new Material(powerplayIcon.material);
		powerplayBackground.material = new Material(powerplayBackground.material);

		if(!isEnemy) {
			button.onClick.AddListener(OnClickButton);
			powerplayIcon.sprite = Resources.Load<Sprite>(model.icon);
		} else {
			powerplayIcon.enabled = false;
		}
	}

	public void OnEnemyPowerplay() {
		progressBar.SetActive(true);
		powerplayIcon.sprite = Resources.Load<Sprite>(model.icon);
	}

	public void OnClickButton() {
		progressBar.SetActive(true);
		GlobalManager.instance.powerPlayManager.OnUsePoweplay(model, this);
		button.onClick.RemoveListener(OnClickButton);
	}

	public void HideButton() {
		progressBar.SetActive(false);
		powerplayIcon.enabled = false;
		powerplayBackground.enabled = false;
	}

	public void SetProgress(float progressValue) {
		progress.fillAmount = Mathf.Clamp01(progressValue);
	}

	/// <summary>
	/// Each frame sets the fill to elapsed time over max; with max 4 s, the fill is 0.25 after 1 s.
	/// </summary>
	public IEnumerator PowerplayCounter(float max) {
		float time = 0;

		while(time < max) {
			SetProgress(time / max);
			time += Time.deltaTime;
			yield return null;
		}
	}
}
