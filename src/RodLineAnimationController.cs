/*
 * Computes the fishing line as a polyline and hands it to RodLineRenderer each LateUpdate,
 * according to the current LineState. SwitchState picks the state, resets that state's counter and
 * draws at once. It refuses the fighting and pull states until Follow has supplied a hook bone.
 * DrawShape asks RodLineElements for normalized points and a length for a progress value.
 * ConvertNormalizedPointsToShape maps them into world space in the shared CurrentLineShape buffer.
 * Nothing is drawn until the Init overloads have supplied the camera and the rod end. During a
 * throw the lure bone rides the line's end, and the fellIntoWater and thrown events fire.
 */
using System;
using UnityEngine;

public class RodLineAnimationController : MonoBehaviour
{
    public enum LineState
    {
        NONE,
        IDLE,
        THROWING,
        WAIT_FOR_FIGHTING,
        FIGHTING,
        PULL_IN,
        PULL_OUT
    }

    public float castingSpeed = 1f;

    /// <summary>
    /// Cleared by both Init overloads and set once per throw when the splash point is passed, so
    /// fellIntoWater fires only once per throw.
    /// </summary>
    public bool lineInWater = false;

    public Vector3 throwTargetPosition;

    private float throwingTime;

    private float pullInTension;

    private float pullingOutTime;

    private LineState lineState;

    private Transform rodEndingTransform;

    [HideInInspector]
    public Transform rodLureBoneTransform;

    private GameObject fishHookBone;

    private Camera fisheryCamera;

    /// <summary>
    /// Points buffer sized NumberOfLineParts + 1; only the first currentLineShapePointsNumber
    /// entries are valid.
    /// </summary>
    private Vector3[] currentLineShape;
    private int currentLineShapePointsNumber = 0;

    private RodLineElements lineParams;

    private RodLineRenderer line;

    private GameObject lureBone;

    /// <summary>
    /// Set by LureAttach and cleared after the line falls into the water; a throw does not advance
    /// until it is set.
    /// </summary>
    private bool lureAttached;

    private Minigame minigame;

    private float lineTensionFromEditor = 0f;

    public event Action fellIntoWater;
    public event Action thrown;

    private void Awake()
    {
        // lineState starts as NONE, so this switch is applied. Initialized is still false here, so
        // the immediate draw does nothing.
        SwitchState(LineState.IDLE);
    }

    private void OnDestroy()
    {
        // Drops all subscribers so their handlers can no longer be invoked through this component.
        fellIntoWater = null;
        thrown = null;
    }

    public void Init(Camera camera, Vector3 fishCatchPosition)
    {
        fisheryCamera = camera;
        throwTargetPosition = fishCatchPosition;
        lineInWater = false;
    }

    public void Init(Transform rodEndingTransform, Transform rodLureBoneTransform)
    {
        this.rodEndingTransform = rodEndingTransform;
        this.rodLureBoneTransform = rodLureBoneTransform;
        lineInWater = false;
    }

    public void LureAttach(Vector3 lureObjectPosition)
    {
        this.lureAttached = true;
    }

    private void LateUpdate()
    {
        // NONE matches no case and draws nothing.
        if (Initialized)
        {
            switch (lineState)
            {
                case LineState.IDLE:
                    OnIdle();
                    break;
                case LineState.THROWING:
                    OnThrowing();
                    break;
                case LineState.WAIT_FOR_FIGHTING:
                    OnWaitForFighting();
                    break;
                case LineState.FIGHTING:
                    OnFighting();
                    break;
                case LineState.PULL_IN:
                    OnPullIn();
                    break;
                case LineState.PULL_OUT:
                    OnPullOut();
                    break;
            }
        }
    }

    private void OnIdle()
    {
        // Idle is a straight two-point line from the rod end to the rod's lure bone.
        CurrentLineShape[0] = rodEndingTransform.position;
        CurrentLineShape[1] = rodLureBoneTransform.position;
        Line.ReflectShape(CurrentLineShape, 2, fisheryCamera);
    }

    private void OnThrowing()
    {
        // FellIntoWater clears lureAttached partway through, so throwingTime > 0 keeps a started
        // throw going.
        if (lureAttached || throwingTime > 0)
        {
            if (throwingTime < 1f)
            {
                // With castingSpeed 1 and ThrowTime 2 the throw takes about 2 seconds;
                // castingSpeed 2 halves that.
                throwingTime = Mathf.Clamp01(throwingTime + castingSpeed * Time.deltaTime / LineParams.ThrowTime);

                DrawShape(throwingTime, rodEndingTransform.position, throwTargetPosition, RodLineElements.LineShapeTypes.THROWING);
                AddLureToEnd();

                if (!lineInWater && throwingTime >= LineParams.ThrowSplashTime)
                {
                    lineInWater = true;
                    FellIntoWater();
                }

                // Clamp01 returns exactly 1, so the exact comparison holds on the final frame.
                if (throwingTime == 1f)
                {
                    Thrown();
                }
            }
            else
            {
                // Reached on the frame after throwingTime hits 1.
                SwitchState(LineState.WAIT_FOR_FIGHTING);
            }
        }
        else
        {
            OnIdle();
        }
    }

    private void AddLureToEnd()
    {
        // The lure sits on the last point and faces the one before it, pointing back along the
        // line. With fewer points it sits on the last point or the rod end and faces the rod end.
        if (currentLineShapePointsNumber > 1)
        {
            LureBone.transform.position = CurrentLineShape[currentLineShapePointsNumber - 1];
            LureBone.transform.LookAt(CurrentLineShape[currentLineShapePointsNumber - 2]);
        }
        else
        {
            if (currentLineShapePointsNumber > 0)
            {
                LureBone.transform.position = CurrentLineShape[currentLineShapePointsNumber - 1];
            }
            else
            {
                LureBone.transform.position = rodEndingTransform.position;
            }
            LureBone.transform.LookAt(rodEndingTransform.position);
        }
    }

    private void OnWaitForFighting()
    {
        // Maps tension 0.5 to 0 and 2.5 to 1; for example, tension 1 gives 0.25.
        float tension = Mathf.Clamp01(Minigame.Get.lineTension / 2f - 0.25f);
        DrawShape(tension, rodEndingTransform.position, throwTargetPosition, RodLineElements.LineShapeTypes.FIGHTING);
    }

    private void OnFighting()
    {
        float t = 0.5f;
        if (UseEditorLineTension)
        {
            t = LineTensionFromEditor;
        }
        else
        {
            // Not clamped here; tension 2 gives 0.5.
            t = Minigame.Get.lineTension / 4f;
        }
        DrawShape(t, rodEndingTransform.position, fishHookBone.transform.position, RodLineElements.LineShapeTypes.FIGHTING);
    }

    private void OnPullIn()
    {
        // Grows toward 1 and stays there; it restarts from 0 each time PULL_IN is entered.
        pullInTension = Mathf.Clamp01(pullInTension + LineParams.PullInTensionChangeSpeed * Time.deltaTime);
        DrawShape(pullInTension, rodEndingTransform.position, fishHookBone.transform.position, RodLineElements.LineShapeTypes.FIGHTING);
    }

    private void OnPullOut()
    {
        // Draws the same as PULL_IN and also counts the time spent pulling out.
        pullingOutTime += Time.deltaTime;
        OnPullIn();
    }

    public void DrawShape(float progress, Vector3 startPostion, Vector3 endPosition, RodLineElements.LineShapeTypes shapeType)
    {
        float length;

        Vector2[] shape;
        LineParams.EvaluateLineShape(progress, shapeType, out shape, out length);
        ConvertNormalizedPointsToShape(shape, length, startPostion, endPosition);
        Line.ReflectShape(CurrentLineShape, currentLineShapePointsNumber, fisheryCamera);
    }

    private void ResetShape()
    {
        Line.ReflectShape(CurrentLineShape, 0, fisheryCamera);
    }

    private void ConvertNormalizedPointsToShape(Vector2[] normalizeShape, float length, Vector3 beginingPosition, Vector3 targetPosition)
    {
        // A zero length leaves no points, so the renderer gets a count of 0.
        if (length <= 0)
        {
            currentLineShapePointsNumber = 0;
        }
        else
        {
            // Arc height scales with the distance by the ratio, and each normalized y is a
            // fraction of that height.
            float distance = Vector3.Distance(beginingPosition, targetPosition);
            float height = distance * LineParams.MaxHeightToLengthRatio;

            Vector3 direction = targetPosition - beginingPosition;
            int i = 0;
            Vector3 point = beginingPosition;

            // The first point's x must be below length and some point's x must reach length,
            // otherwise an index goes out of range. Each point with x below length is written as
            // is.
            while (length > normalizeShape[i].x)
            {
                point = beginingPosition + direction * normalizeShape[i].x;
                point.y += height * normalizeShape[i].y;
                CurrentLineShape[i] = point;
                i += 1;
            }

            // Interpolates the last partial segment. Points at x 0, 0.5 and 1 with length 0.75
            // write entries 0 and 1, then lerp = 0.5 places entry 2 at x 0.75, giving 3 points.
            float lerp = (length - normalizeShape[i - 1].x) / (normalizeShape[i].x - normalizeShape[i - 1].x);
            point += direction * (normalizeShape[i].x - normalizeShape[i - 1].x) * lerp;
            point.y += height * (normalizeShape[i].y - normalizeShape[i - 1].y) * lerp;
            CurrentLineShape[i] = point;

            currentLineShapePointsNumber = i + 1;
        }
    }

    private void FellIntoWater()
    {
        if (fellIntoWater != null)
        {
            fellIntoWater();
        }

        // Cleared after listeners run, so the throw then continues only because throwingTime > 0.
        lureAttached = false;
    }

    private void Thrown()
    {
        if (thrown != null)
        {
            thrown();
            // Handlers are removed after firing once, so listeners must subscribe again for the
            // next throw.
            thrown = null;
        }
    }

    public void SwitchState(LineState state)
    {
        if (state == LineState.FIGHTING || state == LineState.PULL_IN || state == LineState.PULL_OUT)
        {
            if (fishHookBone == null)
            {
                UnityEngine.Debug.Log("Cannot switch to state: " + state + " while fish hook bone is null ");
                return;
            }
        }
        UnityEngine.Debug.LogWarning("Switch state to : " + state);

        // Requesting the current state again does nothing, so its counter is not reset. A new
        // state is drawn at once through LateUpdate.
        if (lineState != state)
        {
            switch (state)
            {
                case LineState.THROWING:
                    throwingTime = 0f;
                    break;
                case LineState.PULL_IN:
                    pullInTension = 0f;
                    break;
                case LineState.PULL_OUT:
                    pullingOutTime = 0f;
                    break;
            }
            lineState = state;
            LateUpdate();
        }
    }

    public void Follow(GameObject fishHookBone)
    {
        this.fishHookBone = fishHookBone;
    }

    public Transform LureBoneTransform
    {
        get
        {
            return LureBone.transform;
        }
    }

    private bool Initialized
    {
        get
        {
            return rodEndingTransform != null && fisheryCamera != null && Line != null;
        }
    }

    private RodLineRenderer Line
    {
        get
        {
            return line ?? (line = gameObject.GetComponent<RodLineRenderer>());
        }
    }

    private RodLineElements LineParams
    {
        get
        {
            return lineParams ?? (lineParams = GetComponent<RodLineElements>());
        }
    }

    private Vector3[] CurrentLineShape
    {
        get
        {
            // The size is fixed at first access from NumberOfLineParts.
            return currentLineShape ?? (currentLineShape = new Vector3[LineParams.NumberOfLineParts + 1]);
        }
    }

    private GameObject LureBone
    {
        get
        {
            if (lureBone == null)
            {
                // Created on first use as a child of this object, keeping its world position.
                lureBone = new GameObject("LineLureBone");
                lureBone.transform.SetParent(transform, true);
            }
            return lureBone;
        }
    }

    public float ThrowingTime
    {
        get
        {
            return throwingTime;
        }
        set
        {
            throwingTime = value;
        }
    }

    public Vector3 ThrowTargetPosition
    {
        get
        {
            return throwTargetPosition;
        }
        set
        {
            throwTargetPosition = value;
        }
    }

    public float PullingOutTimeLimit
    {
        get
        {
            return LineParams.TimeToGetPullOutAnchorPoint + LineParams.ChangeAnchorPointTimeDelay;
        }
    }

    public float PullingOutTime
    {
        get
        {
            return pullingOutTime;
        }
        set
        {
            pullingOutTime = value;
        }
    }

    public float LineTensionFromEditor
    {
        get
        {
            return lineTensionFromEditor;
        }
        set
        {
            lineTensionFromEditor = value;
        }
    }

    public float PullInTension
    {
        get
        {
            return pullInTension;
        }
        set
        {
            pullInTension = value;
        }
    }

    public bool UseEditorLineTension { get; set; }
}
