/*
 * Inspector references for the selection window: the tile container, the selected-slot objects,
 * the play and close buttons, and the tile and placeholder prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerplaySelectionConnector : MonoBehaviour {
	public RectTransform powerplaysContainer;
	public SelectedPowerplay[] selectedPowerplayObjects;
	public Button playButton;
	public Button closeButton;
	public PowerplayToSelect powerplayPrefab;
	public GameObject powerplaySoonPrefab;
}
