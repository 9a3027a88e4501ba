/*
 * Holds the tuning values for a rod's fishing line and turns keyframed line shapes into sampled
 * point sets. Awake splits the line into numberOfLineParts parts whose lengths grow geometrically
 * by nextPartLengthRatio, then samples every shape curve at the running ends of those parts.
 * EvaluateLineShape picks the throwing or fighting shapes and blends the two keyframes around a
 * progress value into a shared buffer of points, along with a length. ChangeThrowingStartShape
 * rewrites the first throwing shape from scene positions, so it relies on the arrays that Awake
 * builds.
 */
using UnityEngine;

// data class
public class RodLineElements : MonoBehaviour
{
    // private members
    [SerializeField] private GameObject partPrefab;

    /// <summary>
    /// Divisor that turns the slope difference in ChangeThrowingStartShape into curve height: a
    /// slope gap of 0.25 gives a height of about 1 at the line's end.
    /// </summary>
    [SerializeField] [HideInInspector] private float maxHeightToLengthRatio = 0.25f;
    /// <summary>
    /// Every sample array here is sized from this value in Awake, and RodLineRenderer sizes its
    /// pool of pieces from it.
    /// </summary>
    [SerializeField] [HideInInspector] private int numberOfLineParts = 100; // number of sampled points
    [SerializeField] [HideInInspector] private float nextPartLengthRatio = 1.01f;  // second part is this multiple of first part's length

    [SerializeField] [HideInInspector] private float lineWidth = 0.0001f;   // world width of all parts
    [SerializeField] [HideInInspector] private float minWidthInPixels;

    /// <summary>
    /// Read by RodLineRenderer: a value of 1 keeps the world width fixed at every distance, and 0
    /// makes the width grow with distance from the camera.
    /// </summary>
    [SerializeField] [HideInInspector] private float perspectiveImpact = 1f;

    [SerializeField] [HideInInspector] private float throwTime = 2f;
    [SerializeField] [HideInInspector] private float throwSplashTime = 0.7f;
    [SerializeField] [HideInInspector] private float pullInTensionChangeSpeed = 0.1f;
    [SerializeField] [HideInInspector] private float timeToGetPullOutAnchorPoint = 0.1f;
    [SerializeField] [HideInInspector] private float changeAnchorPointTimeDelay = 0.4f;       

    /// <summary>
    /// Keyframe shapes. EvaluateCurrentLineShape expects each array to be non-empty and sorted by
    /// ascending progress.
    /// </summary>
    [SerializeField] private LinePosition[] throwingLineShapes;
    [SerializeField] private LinePosition[] fightingLineShapes;

    /// <summary>
    /// Shared output buffer of numberOfLineParts + 1 points. EvaluateLineShape hands back this same
    /// array, so each call overwrites what earlier callers received.
    /// </summary>
    private Vector2[] currentLineShape;
    /// <summary>
    /// For each shape, its curve height sampled at every running part end, with one row per entry
    /// of the matching LinePosition array.
    /// </summary>
    private float[][] throwingShapesSamples;
    private float[][] fightingShapesSamples;
    /// <summary>
    /// Relative part lengths and their running sums; the sums become the x positions of the line
    /// points.
    /// </summary>
    private float[] linePartsLength;
    private float[] cummulativeLinePartsLength;

    /// <summary>
    /// One keyframe of the line: the curve gives height along the line, progress says where in the
    /// animation the keyframe applies, and length is the length value returned at that point.
    /// </summary>
    [System.Serializable]	
    public struct LinePosition 
    {
        public AnimationCurve curve;
        [Range(0f, 1f)]
        public float progress;
        [Range(0f, 1f)]
        public float length;
    }

    public enum LineShapeTypes {
        THROWING,
        FIGHTING
    }

    // private methods
    private void Awake()
    {
        OnLineSizeChanged();
    }

    private void OnLineSizeChanged() 
    {
        // Holds one more point than parts, because the origin (0,0) comes before the part ends.
        currentLineShape = new Vector2[numberOfLineParts + 1];
        // Lengths must exist before resampling, because the curves are evaluated at the running
        // lengths.
        EvaluateLineLengths();
        ResampleCurves();       
    }

    private void EvaluateLineLengths()
    {
        linePartsLength = new float[NumberOfLineParts];
        cummulativeLinePartsLength = new float[NumberOfLineParts];
        
        if (NextPartLengthRatio != 1f) 
        {
            // Geometric first term derived from the ratio and the part count. With 100 parts and
            // ratio 1.01 it is about 0.006, and each later part is 1.01 times the one before,
            // ending near 0.016.
            linePartsLength[0] = (1f - NextPartLengthRatio) / (1f - Mathf.Pow(NextPartLengthRatio, NumberOfLineParts - 1));
        } 
        else 
        {
            // A ratio of 1 would divide by zero above, so the parts are made equal instead: 100
            // parts give 0.01 each, and the sums reach 1.
            linePartsLength[0] = 1f / NumberOfLineParts;
        }
        cummulativeLinePartsLength[0] = linePartsLength[0];
        for (int i = 1; i < NumberOfLineParts; i++) 
        {
            linePartsLength[i] = Mathf.Clamp01(linePartsLength[i-1] * NextPartLengthRatio);
            cummulativeLinePartsLength[i] = cummulativeLinePartsLength[i-1] + linePartsLength[i];
        }
        
    }

    private void ResampleCurves()
    {
        throwingShapesSamples = new float[throwingLineShapes.Length][];
        for (int i = 0; i < throwingShapesSamples.Length; i++) 
        {
            throwingShapesSamples[i] = new float[numberOfLineParts];
        }  
        fightingShapesSamples = new float[fightingLineShapes.Length][];
        for (int i = 0; i < fightingShapesSamples.Length; i++) 
        {
            fightingShapesSamples[i] = new float[numberOfLineParts];
        }  
        for (int i = 0; i < numberOfLineParts; i++) 
        {
            for (int j = 0; j < throwingLineShapes.Length; j++) 
            {
                throwingShapesSamples[j][i] = throwingLineShapes[j].curve.Evaluate(cummulativeLinePartsLength[i]);
            }
            for (int j = 0; j < fightingLineShapes.Length; j++) 
            {
                fightingShapesSamples[j][i] = fightingLineShapes[j].curve.Evaluate(cummulativeLinePartsLength[i]);
            }
        }
    }

    public void EvaluateLineShape(float progress, LineShapeTypes shapeType, out Vector2[] lineShape, out float length)
    {
        switch(shapeType) {
            case LineShapeTypes.THROWING:
                EvaluateCurrentLineShape(
                    throwingLineShapes, throwingShapesSamples, progress, out lineShape, out length);
                break;
            case LineShapeTypes.FIGHTING:
            // Any value other than THROWING uses the fighting shapes.
            default:
                EvaluateCurrentLineShape(
                    fightingLineShapes, fightingShapesSamples, progress, out lineShape, out length);
                break;
        }
        
    }

    private void EvaluateCurrentLineShape(
        LinePosition[] lineShapes, float[][] shapesSamples, 
        float progress, out Vector2[] lineShape, out float length)
    {
        int nextIndex = 0;
        // Finds the first keyframe whose progress is at least the given progress, stopping at the
        // last one. Example: with keyframes at 0.2 and 0.6, a progress of 0.5 gives nextIndex 1.
        for (; nextIndex < lineShapes.Length - 1 && progress > lineShapes[nextIndex].progress; nextIndex++) {}

        currentLineShape[0].x = currentLineShape[0].y = 0f;
        // Up to the first keyframe, its shape is used unchanged, and the length grows linearly
        // from 0 to its length as progress goes from 0 to that keyframe's progress.
        if (nextIndex == 0) {
            for (int i = 0; i < numberOfLineParts; i++) {
                currentLineShape[i+1].x = cummulativeLinePartsLength[i];
                currentLineShape[i+1].y = shapesSamples[0][i];
            }
            if (lineShapes[nextIndex].progress > 0) 
            {
                length = Mathf.Lerp(0f, lineShapes[0].length, progress / lineShapes[nextIndex].progress);
            } else 
            {
                // A first keyframe at progress 0, as set by ChangeThrowingStartShape, returns its
                // length as is, which avoids a division by zero.
                length = lineShapes[0].length;
            }
            
        } else {
            int prevIndex = nextIndex - 1;
            // Continuing the example, the blend is (0.5 - 0.2) / (0.6 - 0.2) = 0.75. Past the last
            // keyframe the blend goes above 1, but Mathf.Lerp clamps it, so the last shape is
            // held.
            float blendAmount = (progress - lineShapes[prevIndex].progress) / (lineShapes[nextIndex].progress - lineShapes[prevIndex].progress);
            for (int i = 0; i < numberOfLineParts; i++) {
                currentLineShape[i+1].x = cummulativeLinePartsLength[i];
                currentLineShape[i+1].y = Mathf.Lerp(
                        shapesSamples[prevIndex][i],
                        shapesSamples[nextIndex][i],
                        blendAmount);
            }
            length = Mathf.Lerp(
                        lineShapes[prevIndex].length,
                        lineShapes[nextIndex].length,
                        blendAmount);
        }
        lineShape = currentLineShape;
    }

    public void ChangeThrowingStartShape(Vector3 startLinePosition, Vector3 endLinePosition, Vector3 targetPosition) {
        Vector3 lensToTargetVector = targetPosition - startLinePosition;
        Vector3 lensToRodTipVector = endLinePosition - startLinePosition;

        // Distances are measured in the horizontal XZ plane only.
        float lensToTargetProjectedDistance = Mathf.Sqrt(Mathf.Pow(lensToTargetVector.x, 2) + Mathf.Pow(lensToTargetVector.z, 2));
        float lensToRodTipProjectedDistance = Mathf.Sqrt(Mathf.Pow(lensToRodTipVector.x, 2) + Mathf.Pow(lensToRodTipVector.z, 2));
        // Dividing each vector by its horizontal distance leaves y as the height gained per unit
        // of horizontal distance. Both distances must be nonzero.
        lensToTargetVector *= 1f / lensToTargetProjectedDistance;
        lensToRodTipVector *= 1f / lensToRodTipProjectedDistance;

        // Example: a rod-tip slope of 0.5 and a target slope of -0.05 give 0.55 / 0.25 = 2.2, so
        // the first throwing shape rises linearly to about 2.2 at the line's end.
        float heightToLengthRatio = (lensToRodTipVector.y - lensToTargetVector.y) / maxHeightToLengthRatio;
        for (int i = 0; i < numberOfLineParts; i++) 
        {
            // Only the cached samples are rewritten, not the curve, so this shape lasts until
            // ResampleCurves runs again.
            throwingShapesSamples[0][i] = cummulativeLinePartsLength[i] * heightToLengthRatio;
        }

        // Progress 0 makes EvaluateCurrentLineShape return this length directly at the start of a
        // throw.
        throwingLineShapes[0].progress = 0f;
        // The length is the rod tip's share of the target distance: for example, 2 / 20 = 0.1.
        throwingLineShapes[0].length = lensToRodTipProjectedDistance / lensToTargetProjectedDistance;
    }
    // internal methods
    internal float MaxHeightToLengthRatio
    {
        get 
        {
            return maxHeightToLengthRatio;
        }
    }

    internal float TimeToGetPullOutAnchorPoint
    {
        get 
        {
            return timeToGetPullOutAnchorPoint;
        }
    }

    internal float ChangeAnchorPointTimeDelay 
    {
        get 
        {
            return changeAnchorPointTimeDelay;
        }
    }

    internal GameObject PartPrefab
    {
        get 
        {
            return partPrefab;
        }
    }

    internal float LineWidth
    {
        get 
        {
            return lineWidth;
        }
    }

    internal float PerspectiveImpact
    {
        get 
        {
            return perspectiveImpact;
        }
    }

    internal float ThrowTime
    {
        get 
        {
            return throwTime;
        }
    }

    internal float ThrowSplashTime
    {
        get 
        {
            return throwSplashTime;
        }
    }

    internal int NumberOfLineParts
    {
        get 
        {
            return numberOfLineParts;
        }
    }

    internal float NextPartLengthRatio
    {
        get 
        {
            return nextPartLengthRatio;
        }
    }

    internal float PullInTensionChangeSpeed
    {
        get 
        {
            return pullInTensionChangeSpeed;
        }
    }

    internal float MinWidthInPixels
    {
        get 
        {
            return minWidthInPixels;
        }
    }
}
