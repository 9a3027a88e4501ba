/*
 * Holds the fishery scene's transforms, cameras and animators. It provides pull-out and pull-in
 * triggers, fish shader swaps, and a mapping from normalized coordinates onto the swim area. The
 * shader helpers act on the Minigame singleton's fishAC and do nothing while that is null. Init
 * stores the callback that FishPulledOutOfTheWater later invokes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FisheryAnimationController : MonoBehaviour
{
    public Transform fishCatchTransform;
    public Transform fishReelPivotTransform;
    public Transform fishReelInTransform;
    public Transform fishEnemyReelInTransform;
    public Transform fishPulledOutTransform;
    public Transform fishClosestFightingTransform;
    public Camera fisheryCamera;
    public Camera fishCamera;
    public Animator fisheryCameraAnimator;
    public Animator fishPullOutAnimator;
    public Transform fishPullOutTransform;
    public GameObject waterSplashesPrefab;
    private readonly int PULL_OUT_TRIGGER = Animator.StringToHash("PullOut");
    private readonly int PULL_IN_TRIGGER = Animator.StringToHash("PullIn");
    private readonly int FISH_REEL_IN_ANIM_STATE_NAME = Animator.StringToHash("Fish_ReelIn_anim");
    private readonly int FISH_HANGED_STATE_NAME = Animator.StringToHash("FishHanged");
    public AnimationCurve waitForCatchVibrationCurve;
    public Transform[] fishSwimConstraint;

    public float cameraMaxYRotation = 7.63f;
    public float cameraMinYRotation = -8;
    public float cameraSpeed = 1.2f;
    public float cameraRotationAngelReduction = 0.4f;
    private Action onFishPulledOutOfTheWater;
    public Vector2 initPosition;

    public void Init(Action onFishPulledOutOfTheWater)
    {
        this.onFishPulledOutOfTheWater = onFishPulledOutOfTheWater;
    }

    public void FishPullOutAnimation()
    {
        // Clearing a pending PullIn first stops it from firing right after the pull-out.
        fishPullOutAnimator.ResetTrigger(PULL_IN_TRIGGER);
        fishPullOutAnimator.SetTrigger(PULL_OUT_TRIGGER);
    }

    public void FishPullInAnimation()
    {
        fishPullOutAnimator.SetTrigger(PULL_IN_TRIGGER);
    }

    private void FishPulledOutOfTheWater()
    {
        // Does nothing if Init was never called or was given null.
        onFishPulledOutOfTheWater?.Invoke();
    }

    private void FishAboveWater()
    {
        if (Singleton<Minigame>.Get.fishAC != null)
        {
            Debug.Log("fishAboveWater");
            var skinnedMeshRenderer = Singleton<Minigame>.Get.fishAC.GetComponentInChildren<SkinnedMeshRenderer>();
            skinnedMeshRenderer.material.shader = Shader.Find("Mango/Fishes/WaterDrops");
            // Each call adds another FishEffectController, which FishIsDry later looks up.
            var fishEffect = skinnedMeshRenderer.gameObject.AddComponent<FishEffectController>();
            fishEffect.StartLerp();
        }
    }

    private void FishIsDry()
    {
        if (Singleton<Minigame>.Get.fishAC != null)
        {
            Debug.Log("FishIsDry");
            // Depends on FishAboveWater having added a FishEffectController; without one,
            // GetComponentInChildren returns null.
            Singleton<Minigame>.Get.fishAC.GetComponentInChildren<FishEffectController>().StartAnimate();
        }
    }


    private void FishBackToNormal()
    {
        if (Singleton<Minigame>.Get.fishAC != null)
        {
            // Reading material gives this renderer its own material instance, so the shader swap
            // does not affect other renderers sharing the asset.
            Singleton<Minigame>.Get.fishAC.GetComponentInChildren<SkinnedMeshRenderer>().material.shader =
                Shader.Find("Mango/Fishes/Silhouette");
        }
    }

    public Vector3 GetWorldPosition(float x, float y)
    {
        // Bilinear mapping over the four constraint points. x runs along the edges 0→1 and 2→3,
        // then y moves from the 2–3 edge (y = 0) to the 0–1 edge (y = 1). For example, x = y = 0.5
        // lands midway between the two edge midpoints, and Lerp clamps both values to [0, 1].
        Vector3 a = Vector3.Lerp(fishSwimConstraint[0].position, fishSwimConstraint[1].position, x);
        Vector3 b = Vector3.Lerp(fishSwimConstraint[2].position, fishSwimConstraint[3].position, x);
        return Vector3.Lerp(b, a, y);
    }
}
