using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drives the water drops shader on a fish pulled out of the water: the drops fade in, then run
/// off as the fish dries.
/// </summary>
public class FishEffectController : MonoBehaviour
{
    private const string WetnessProperty = "_Wetness";

    public float lerpTime = 0.3f;
    public float dryTime = 2f;

    private Material material;

    private void Awake()
    {
        material = GetComponent<Renderer>().material;
    }

    public void StartLerp()
    {
        material.SetFloat(WetnessProperty, 0f);
        material.DOFloat(1f, WetnessProperty, lerpTime).SetEase(Ease.Linear);
    }

    public void StartAnimate()
    {
        material.DOFloat(0f, WetnessProperty, dryTime).SetEase(Ease.Linear);
    }
}
