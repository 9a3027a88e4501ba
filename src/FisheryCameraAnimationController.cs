/*
 * Drives Time.timeScale from an animation curve between SlowMotionStart and SlowMotionStop. It
 * also sets the camera transitioner's first-person flag and forwards camera view events to the
 * Minigame singleton.
 */
using UnityEngine;

public class FisheryCameraAnimationController : MonoBehaviour
{
    private static readonly int CAMERA_CAST_HASH = Animator.StringToHash("Cast_trg");
    private static readonly int CAMERA_PULL_HASH = Animator.StringToHash("PullOut_trg");
    private static readonly int CAMERA_ZOOM_OUT_HASH = Animator.StringToHash("ZoomOut_trg");
    private static readonly int CAMERA_FIRST_PERSON_VIEW_HASH = Animator.StringToHash("FirstPersonView_bool");
    public AnimationCurve slowMotionAnimationCurve;
    public CameraTransitioner transitioner;
    public float maxYRotation;
    public float minYRotation;
    public float speed;
    public float rotationAngelReduction;
    public Camera fisheryCamera;
    float timeStart;
    bool isActive;

    void OnGUI()
    {
        if (isActive)
        {
            // Elapsed time is measured in real time, so the slowdown never slows its own clock;
            // the curve is sampled again on each OnGUI call while active.
            Time.timeScale = slowMotionAnimationCurve.Evaluate(Time.realtimeSinceStartup - timeStart);
        }
    }

    public void SlowMotionStart()
    {
        timeStart = Time.realtimeSinceStartup;
        isActive = true;
    }

    public void FirstPersonView(bool toFirstPerson)
    {
        transitioner.isFirstPerson = toFirstPerson;
    }

    public void SlowMotionStop()
    {
        isActive = false;
        // The time scale is reset to 1 only while this component is enabled; otherwise it keeps
        // the last value the curve produced.
        if (enabled)
        {
            Time.timeScale = 1;
        }
    }

    public void OnCameraTopDown()
    {
        Singleton<Minigame>.Get.OnCameraTopDown();
    }

    public void OnCameraFirstPerson()
    {
        Singleton<Minigame>.Get.OnCameraFirstPerson();
    }
}
