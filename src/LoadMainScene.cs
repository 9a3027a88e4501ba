/*
 * On Awake, loads MainScene additively if no GameplayContext can be found.
 */
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour {
	void Awake () {
		if (GameplayContext.Get == null) {
			SceneManager.LoadScene("MainScene", LoadSceneMode.Additive);
		}
	}
}
