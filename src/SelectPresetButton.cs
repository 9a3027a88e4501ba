/*
 * One preset tab: a click asks the gear screen to select this button's presetIndex. SetSelected
 * swaps the sprite and makes the selected tab non-interactable, so it can't be clicked again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectPresetButton : MonoBehaviour
{
    public Button button;

    public int presetIndex;

    public Sprite selectedPreset;

    public Sprite unselectedPreset;

    public Image image;

    void Start()
    {
        button.onClick.AddListener(OnClick);
        StartCoroutine(Delay());
    }

    public void OnClick()
    {
        MainScreenWindow.Get.GearScreenView.SelectPreset(presetIndex);
    }

    public void SetSelected(bool value)
    {
        button.interactable = !value;
        image.sprite = value ? selectedPreset : unselectedPreset;
    }

    IEnumerator Delay()
    {
        // Resumes on the next frame, so the Animation transition takes effect one frame after
        // Start.
        yield return null;
        button.transition = Selectable.Transition.Animation;
    }
}
