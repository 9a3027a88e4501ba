/*
 * A two-state button that on each click swaps its sprite and which of two texts is shown,
 * reporting every new state to the callback given to Init.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ToggleButton : MonoBehaviour
{
    public Sprite onSprite;
    public Sprite offSprite;
    public Text onText;
    public Text offText;
    public Image image;

    System.Action<bool> onChangeState;

    bool currentState;

    public void Init(bool initialState, System.Action<bool> onChangeState)
    {
        this.onChangeState = onChangeState;

        // SetState runs after the callback is stored, so the initial state is reported to it too.
        SetState(initialState);

        GetComponent<Button>().onClick.SetListener(() =>
        {
            SetState(!currentState);
        });
    }

    void SetState(bool newState)
    {
        currentState = newState;

        image.sprite = newState ? onSprite : offSprite;
        onText.gameObject.SetActive(newState);
        offText.gameObject.SetActive(!newState);

        if (onChangeState != null)
        {
            onChangeState(currentState);
        }
    }
}
