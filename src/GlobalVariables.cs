/*
 * Shared tuning values for speed and turning, exposed through a static instance that stays null
 * until this component's Start runs.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour {

	public static GlobalVariables instance;
	[Range(1, 720)]
	public int maxTurningSpeed = 360;
	[Range(0.1f,2)]
	public float animationSpeedMultiplier = 1;
	[Range(0.1f,1)]
	public float maxSpeed = 1;
	[Range(0.1f,1)]
	public float minSpeed = 1;
	void Start () {
		instance = this;
	}
}
