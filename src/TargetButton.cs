/*
 * Handles pointer input on the minigame's aim and pull button. A press starts a drag in Minigame,
 * hides the pull visuals and sets isDragging. A release switches Minigame from TARGETING to
 * THROWING only if a drag is active, then clears the flag.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class TargetButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Image glow;
    public Text pullText;
    public RectTransform aimingArea;
    public RectTransform draggingArea;
    private Canvas canvas;
    private Minigame minigame;
    private Vector2 pos;

    [HideInInspector]
    public bool isDragging;

    void Start()
    {
        minigame = Singleton<Minigame>.Get;
    }

    public void SetPullButton(bool value)
    {
        GetComponent<Image>().enabled = value;
        glow.gameObject.SetActive(value);
        pullText.enabled = value;
    }

    public void SetTargeting(bool value)
    {
        // Only false changes any state here.
        if (!value) isDragging = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        minigame.StartDrag();

        SetTargeting(true);
        SetPullButton(false);
        isDragging = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Requiring isDragging means a release without a press on this button starts no throw.
        if (isDragging && Singleton<Minigame>.Get.currentPhase == Minigame.EPhase.TARGETING)
        {
            Singleton<Minigame>.Get.ChangePhase(Minigame.EPhase.THROWING);
        }

        SetTargeting(false);
    }
}
