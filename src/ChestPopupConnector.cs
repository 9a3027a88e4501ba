/*
 * Scene references for ChestPopup, grouped by the popup mode that uses them; ChestPopup toggles
 * each group's panels and buttons according to EChestPopupType.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestPopupConnector : MonoBehaviour {

public Button closeBtn;

public ChestInfo chestInfo;

[Header("Chest unlock popup")]
public Button unlockButton;
public Text unlockTimeText;
public GameObject anotherUnlockInProgressPanel;
public Button anotherUnlockInProgressButton;
public Text instantOpenPriceText;

[Header("Chest skip open popup")]
public Text unlockingTimeText;
public Button instantOpenButton;
public Text skipOpenPriceText;
public GameObject skipOpenPanel;

[Header("Chest buy popup")]
public Button buyButton;
public Text shopPriceText;

}
