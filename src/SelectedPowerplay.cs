/*
 * Handles pointer input on a chosen powerplay slot. Holding it for half a second opens an info
 * popup for powerplayId, and releasing sooner unselects it in the powerplay selection window. The
 * hold flag links the coroutine and the handlers, and leaving the slot clears it, so neither
 * action happens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SelectedPowerplay : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    private const float holdTime = 0.5f;

    public Image powerplayIcon;
    public GameObject powerplayObject;

    [HideInInspector]
    public int powerplayId = -1;

    private float holdingCounter;
    private bool hold = false;

    /// <summary>
    /// When false, all three pointer handlers return at once without changing hold.
    /// </summary>
    public bool interactable = true;

    // Routine that starts whenever a user holds a confirmed powerplay
    // shows information about the powerplay
    private IEnumerator TimeCoroutine() {
        holdingCounter = 0;
        while (holdingCounter < holdTime && hold) { // loop while held
            holdingCounter += Time.deltaTime;
            yield return null;
        }
        if(hold){
            PowerplayModel selectedPowerplayModel = Model.Get.GetPowerPlay(powerplayId);
            WindowManager.Get.Push<PowerplayInfoPopupWindow>().Start(selectedPowerplayModel);
            // Clearing hold here keeps the following pointer-up from also unselecting the
            // powerplay.
            hold = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData){
        if(!interactable) return;
        hold = true;
        StartCoroutine(TimeCoroutine());
    }

    public void OnPointerExit(PointerEventData eventData){
        if(!interactable) return;
        hold = false;
    }

    public void OnPointerUp(PointerEventData eventData){
        if(!interactable) return;
        if(hold){
            PowerPlaySelectionWindow win = WindowManager.Get.GetWindow<PowerPlaySelectionWindow>();
            win.UnselectPowerPlay(powerplayId);
        }

        hold = false;
    }
}
