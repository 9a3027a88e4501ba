/*
 * Tweens the Image material's _Cutoff from 1 down to 0 over 0.5 s on each enable, and HideThunder
 * tweens it back to 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ThunderAnimation : MonoBehaviour
{
    private Material material;

    private void OnEnable()
    {
        material = GetComponent<Image>().material;
        material.SetFloat("_Cutoff", 1);
        material.DOFloat(0f, "_Cutoff", 0.5f).SetEase(Ease.Linear);
    }
    
    public void HideThunder()
    {
        material.DOFloat(1, "_Cutoff", 0.2f).SetEase(Ease.InCubic);
    }

}
