/*
 * Enables chest visual effects at animation stages. Start hides all three effects; the private
 * OnChestAppear, OnChestOpen and OnTap methods each enable one of them.
 */
using UnityEngine;

public class ChestAnimationWrapper : MonoBehaviour {
	[Header("VFXs")]
	public GameObject dustFX;
	public GameObject insideChestFX;
	public ParticleSystem tapFX;

	private void Start() {
		dustFX.SetActive(false);
		insideChestFX.SetActive(false);
		tapFX.gameObject.SetActive(false);
	}

	private void OnChestAppear() {
		dustFX.SetActive(true);
	}

	private void OnChestOpen() {
		insideChestFX.SetActive(true);
	}

	private void OnTap() {
		tapFX.gameObject.SetActive(true);
		// Play is called on every tap, so repeated taps restart the burst.
		tapFX.Play();
	}
}
