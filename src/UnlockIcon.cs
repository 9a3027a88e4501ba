/*
 * Shows a gear's icon, loaded from Resources by the model's icon path, and its name in upper case.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UnlockIcon : MonoBehaviour
{
    public Image gearIcon;
    public Text gearName;

    public void Fill(GearModel gear)
    {
        gearIcon.sprite = Resources.Load<Sprite>(gear.icon);
        gearName.text = gear.name.ToUpper();
    }
}
