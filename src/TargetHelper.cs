/*
 * Controls a round UI target marker whose shader draws three colored rings sized from the accuracy
 * tiers. Start gives the image its own material and loads the three smallest nonzero ranges into
 * it, with their colors and border thicknesses. CalculateDistance must run before Refresh, because
 * Refresh reads the stored distance to decide whether the lens stays near enough, long enough, to
 * show the marker, or away long enough to hide it. ForceVisibility shows the marker for a fixed
 * time, optionally as missed.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Image))]
public class TargetHelper : MonoBehaviour
{
    public Text missedText;
    private Image image;
    private bool isInRange = false;
    private float rangeEnterTime = 0;
    private float lastInRangeTime = 0;
    private bool isVisible = false;
    private Animator animator;
    
    [HideInInspector] public float currentDistance;

    public bool Visible
    {
        get { return isVisible; }
        set
        {
            if (Visible != value)
            {
                isVisible = value;
                animator.SetBool("Visible", value);
                animator.SetBool("Visible", value);
            }
        }
    }

    // Use this for initialization
    public void Start()
    {
        animator = GetComponent<Animator>();
        image = GetComponent<Image>();
        List<AccuracyBonus> models = Singleton<Model>.Get.accuracyBonus.Values.ToList();
        // Drops entries with range 0 and sorts the rest by ascending range, so index 0 is the
        // inner yellow ring and index 2 the outer blue ring; at least three entries must remain.
        models = models.Where(bonus => bonus.range != 0).OrderBy(bonus => bonus.range).ToList();
        // Copying the material keeps the per-instance properties below from changing the shared
        // asset.
        image.material = new Material(image.material);
        RectTransform rect = (image.transform as RectTransform);
        // The diameter is twice the largest range, so the outer ring fits inside the image.
        rect.sizeDelta = new Vector3(models[2].range * 2f, models[2].range * 2f);

        Color color;
        ColorUtility.TryParseHtmlString(models[0].color, out color);
        image.material.SetColor("_Yellow", color);
        image.material.SetFloat("_YellowSize", models[0].range);
        image.material.SetFloat("_YellowBorder", models[0].targetHelperThickness);

        ColorUtility.TryParseHtmlString(models[1].color, out color);
        image.material.SetColor("_Red", color);
        image.material.SetFloat("_RedSize", models[1].range);
        image.material.SetFloat("_RedBorder", models[1].targetHelperThickness);

        ColorUtility.TryParseHtmlString(models[2].color, out color);
        image.material.SetColor("_Blue", color);
        image.material.SetFloat("_BlueSize", models[2].range);
        image.material.SetFloat("_BlueBorder", models[2].targetHelperThickness);
        image.material.SetFloat("_VisibilityFactor", 0f);
    }

    public void CalculateDistance(Vector3 lensVirtualPosition)
    {
        Vector3 screenPosition = RectTransformUtility.WorldToScreenPoint(GlobalManager.instance.UICamera, transform.position);
        Vector3 virtualPosition = GlobalManager.instance.CanvasScaler.GetVirtualPosition(screenPosition);

        // Both points are in the canvas scaler's virtual space, so the lens position passed in
        // must use that space too.
        currentDistance = (lensVirtualPosition - virtualPosition).magnitude;
    }

    public void Refresh(bool isClosest)
    {
        // Only the closest helper can count as in range.
        bool inRange = isClosest && currentDistance < Singleton<Minigame>.Get.roomModel.targetHelperDistanceRequired;

        if (inRange)
        {
            lastInRangeTime = Time.realtimeSinceStartup;
            if (!isInRange)
            {
                isInRange = true;
                // The first in-range call only records the entry time, so showing the marker takes
                // at least two calls. Example: with a required time of 0.5 and entry at 10, it
                // shows on the first call after 10.5.
                rangeEnterTime = Time.realtimeSinceStartup;
            }
            else if (!Visible && Time.realtimeSinceStartup - rangeEnterTime > Singleton<Minigame>.Get.roomModel.targetHelperTimeRequired)
            {
                Visible = true;
            }
        }
        else
        {
            isInRange = false;
            // Example: last in range at 20 with a threshold of 0.3, it hides on the first call
            // after 20.3. Real time is used, so Time.timeScale has no effect.
            if (Visible && Time.realtimeSinceStartup - lastInRangeTime > Singleton<Minigame>.Get.roomModel.targetHelperThresholdTime)
            {
                Visible = false;
            }
        }
    }

    public void ForceVisibility(float time, FishSilhouette go, bool showAsMissed = false)
    {
        StartCoroutine(ForceVisibilityCo(time, go, showAsMissed));
        Visible = true;
    }

    private IEnumerator ForceVisibilityCo(float time, FishSilhouette go, bool showAsMissed)
    {
        // Missed shots draw at half visibility.
        image.material.SetFloat("_VisibilityFactor", showAsMissed ? 0.5f : 1f);
        missedText.gameObject.SetActive(showAsMissed);
        yield return new WaitForSeconds(time);
        image.material.SetFloat("_VisibilityFactor", 0f);
        // Needs a UIFollowFishSilhouette on the same object, which then tracks the given
        // silhouette.
        GetComponent<UIFollowFishSilhouette>().Init(go, Vector2.zero);
        Visible = false;

        missedText.gameObject.SetActive(false);
    }

    public void ResetValues()
    {
        isInRange = false;
        // Clearing isInRange means the next in-range Refresh restarts the dwell timer.
        Visible = false;
    }

    public void SetVisibility(float v)
    {
      // Writes the shader factor directly, leaving Visible and the animator unchanged.
      image.material.SetFloat("_VisibilityFactor", v);  
    }
}
