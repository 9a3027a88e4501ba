/*
 * Fills a bonus popup from an AccuracyBonus with the localized name, a power line, a uniform scale
 * and an optional tint, then fires the animator's Show trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccuracyBonusNotification : MonoBehaviour
{
    public Text bonusNameText;
    public Text bonusPercentText;
    public Transform parent;
    public Animator animator;

    public void ShowBonus(AccuracyBonus accuracyBonus, bool changeColor)
    {
        bonusNameText.text = L.Loc(accuracyBonus.name);
        // A bonus of 1 or less leaves the power text empty; for example, 1.5 is formatted as "1.5"
        // and passed to power_modifier.
        bonusPercentText.text = accuracyBonus.bonus > 1 ? L.Loc("power_modifier", "power", accuracyBonus.bonus.ToString("0.0")) : string.Empty;
        parent.localScale = new Vector3(accuracyBonus.scale, accuracyBonus.scale, accuracyBonus.scale);

        if (changeColor)
        {
            Color color;
            ColorUtility.TryParseHtmlString(accuracyBonus.color, out color);
            // Alpha is forced to 1 so both texts stay fully opaque.
            color.a = 1;
            bonusNameText.color = color;
            bonusPercentText.color = color;
        }

        animator.SetTrigger("Show");
    }
}
