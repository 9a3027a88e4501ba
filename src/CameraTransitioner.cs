using UnityEngine;

/// <summary>
/// Moves the fishery camera between the top-down view (Progress 0) and the first-person view
/// (Progress 1). Going top-down always runs by itself; going first-person runs by itself unless
/// manualMode is set, when the match sets Progress. Reaching the top-down view is reported once
/// per ResetTransition.
/// </summary>
public class CameraTransitioner : MonoBehaviour
{
    public Transform topDownView;
    public Transform firstPersonView;
    public float transitionTime = 1f;

    public bool isFirstPerson = true;
    public bool manualMode;

    private float progress = 1f;
    private bool topDownReported;
    private FisheryCameraAnimationController cameraAC;

    public float Progress
    {
        get { return progress; }
        set { progress = Mathf.Clamp01(value); }
    }

    private void Awake()
    {
        cameraAC = GetComponentInParent<FisheryCameraAnimationController>();
    }

    public void ResetTransition()
    {
        topDownReported = false;
    }

    /// <summary>
    /// Public so the camera can be placed at once, before other code reads it.
    /// </summary>
    public void LateUpdate()
    {
        if (!isFirstPerson)
        {
            Progress -= Time.deltaTime / transitionTime;
        }
        else if (!manualMode)
        {
            Progress += Time.deltaTime / transitionTime;
        }
        transform.position = Vector3.Lerp(topDownView.position, firstPersonView.position, progress);
        transform.rotation = Quaternion.Slerp(topDownView.rotation, firstPersonView.rotation, progress);
        if (!isFirstPerson && progress == 0f && !topDownReported)
        {
            topDownReported = true;
            cameraAC.OnCameraTopDown();
        }
    }
}
