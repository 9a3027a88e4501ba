/*
 * Holds the opponent-lost prefab's player name text and countdown text.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/Popup/opponentConnectionLost")]
public class OpponentConnectionLostPopup : MonoBehaviour {

	public Text playerName;
	
	public Text counter;
}
