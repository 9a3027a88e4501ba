/*
 * Drives one fish model during the minigame. Awake caches the Animator and the rock layer index
 * and adds a MeshCollider to the skinned mesh's object. Init must then be called with the fishery
 * controller, which supplies the swim constraint points and reel pivot and picks a first swim
 * destination. Per-frame calls to UpdateFishReelingPosition or UpdateEnemyFishReelingPosition move
 * the parent transform toward the reel-in point and turn the fish relative to the pull-out point.
 * The trigger methods start animations, and UpdateCollider rebakes the collider from the current
 * pose.
 */
using UnityEngine;

public class FishAnimationController : MonoBehaviour
{
    public static readonly int TRIGGER_JUMP = Animator.StringToHash("Jump");
    public static readonly int TRIGGER_BREATHE = Animator.StringToHash("Breathe");
    public static readonly int TRIGGER_WIGGLE = Animator.StringToHash("Wiggle");
    public static readonly int TRIGGER_WOBBLE = Animator.StringToHash("Wobble");
    public static readonly int TRIGGER_FUSE = Animator.StringToHash("Fuse");
    public static readonly int TRIGGER_SHOW_FUSE_BUBBLES = Animator.StringToHash("Fuse_Bubbles");
    public static readonly string ROCK_LAYER_NAME = "Rock";
    public static readonly string ROTATE_LAYER_NAME = "Rotate";
    public static readonly int BOOL_ROTATE = Animator.StringToHash("Rotate");
    public static readonly int BOOL_IDLE = Animator.StringToHash("Idle");
    public static readonly int BOOL_ROCK = Animator.StringToHash("Rock");
    public static readonly int FLOAT_ROTATE_SPEED = Animator.StringToHash("RotateSpeed");
    public static readonly int FLOAT_WOBBLE_SPEED = Animator.StringToHash("WobbleSpeed");
    public static readonly string ROTATE_ANIMATION_NAME = "Rotate";


    public float rockLayerWeightDescreaseSpeed = 0.006f;
    public float rockLayerWeightIncreaseSpeed = 0.03f;
    public float rockLayerMaxWeight = 1f;
    public float rockLayerMinWeight = 0.2f;
    public float defaultRotateSpeed = 0.2f;
    public float targetRockLayerWeight;
    public Vector3 fishPullOutPoint;

    public float fishSpeed = 1f;
    private Transform fishReelPivotTransform;
    private int rockLayerIndex = -1;
    private int rotateLayerIndex = -1;
    private Animator animator;
    private Vector3 startPosition;
    private Vector3 reelInPosition;
    private float lastRotateChange;
    private Transform[] fishSwimConstraint;
    /// <summary>
    /// Seconds of real time over which the reel's base point slides from the start position to the
    /// pivot.
    /// </summary>
    private float pivotChangeTime = 7f; //sec
    private Transform hookBone;
    private SkinnedMeshRenderer skinnedMeshRenderer;
    private float reelStartTime;
    private float startProgress;
    private MeshCollider meshCollider;
    private Vector3 destination;
    private Vector3 currentSwimPosition;

    void Awake()
    {
        animator = GetComponent<Animator>();
        rockLayerIndex = animator.GetLayerIndex(ROCK_LAYER_NAME);

        animator.SetFloat(FLOAT_ROTATE_SPEED, defaultRotateSpeed);

        // Goes through the lazy property so the collider sits on the same object as the skinned
        // mesh that UpdateCollider bakes.
        meshCollider = SkinnedMeshRenderer.gameObject.AddComponent<MeshCollider>();
    }

    public void Init(FisheryAnimationController fisheryAC, Vector3 reelInPosition)
    {
        fishSwimConstraint = fisheryAC.fishSwimConstraint;
        fishPullOutPoint = reelInPosition;
        fishReelPivotTransform = fisheryAC.fishReelPivotTransform;
        // The reeling methods move the parent, not this transform, so the parent's position is the
        // lerp origin.
        startPosition = transform.parent.position;
        this.reelInPosition = reelInPosition;
        this.currentSwimPosition = transform.position;
        // Needs fishSwimConstraint, assigned just above, to hold at least four entries, and needs
        // the hook bone to be findable.
        this.CalculateNewDestination();
        reelStartTime = Time.realtimeSinceStartup;
        startProgress = 0;
    }

    public void JumpAnimation()
    {
        animator.SetTrigger(TRIGGER_JUMP);
    }

    public void PullOutAnimation()
    {
        animator.SetBool(BOOL_IDLE, true);
        animator.SetTrigger(TRIGGER_WIGGLE);
        animator.SetBool(BOOL_ROCK, true);
        animator.SetBool(BOOL_ROTATE, true);
        animator.SetTrigger(TRIGGER_BREATHE);
        // rockLayerIndex is set in Awake from the rock layer name.
        animator.SetLayerWeight(rockLayerIndex, 1);
    }

    public Transform HookBone
    {
        get
        {
            if (hookBone == null)
            {
                // Cached after the first lookup; tries both capitalizations of the bone name.
                hookBone = (gameObject.GetChildRecursively("Hook_Bone") ?? gameObject.GetChildRecursively("Hook_bone")).transform;
            }
            return hookBone;
        }
    }

    public SkinnedMeshRenderer SkinnedMeshRenderer
    {
        get
        {
            if (skinnedMeshRenderer == null)
                skinnedMeshRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
            return skinnedMeshRenderer;
        }
    }

    public Vector3 hookBoneOffset
    {
        get { return HookBone.position - transform.position; }
    }

    public void SetWobbleSpeed(float speed)
    {
    }

    public void UpdateFishReelingPosition(float progress, float aggression)
    {
        // The first non-zero progress becomes the baseline, so reeling starts from the fish's
        // current spot instead of jumping. A progress of 0 leaves the baseline unset until a later
        // call.
        if (startProgress == 0)
        {
            startProgress = progress;
        }
        // Real time since Init divided by 7 seconds. Vector3.Lerp clamps it, so after 7 s the base
        // point stays at the pivot.
        var t = (Time.realtimeSinceStartup - reelStartTime) / pivotChangeTime;
        var startToPivot = Vector3.Lerp(startPosition, fishReelPivotTransform.position, t);
        // For example, a baseline of 0.2 and a progress of 0.6 give an InverseLerp of 0.5, halfway
        // from the base point to reelInPosition. Aggression adds an x offset of (a − 0.5) / 1.8,
        // which is 0 for 0.5 and about 0.28 for 1.
        transform.parent.position = Vector3.Lerp(startToPivot, reelInPosition, Mathf.InverseLerp(startProgress, 1, progress)) +
        new Vector3((aggression - 0.5f) / 1.8f, 0, 0);
        // Points the fish along the vector from the pull-out point to its position, shifted by one
        // unit along +z.
        transform.rotation = Quaternion.LookRotation(transform.position - fishPullOutPoint + new Vector3(0, 0, 1), Vector3.up);
    }

    public void UpdateEnemyFishReelingPosition(float progress)
    {
        var dir = (destination - currentSwimPosition).normalized;
        // Swims at 0.5 units per second of scaled time.
        var nextPosition = currentSwimPosition + dir * 0.5f * Time.deltaTime;
        // If the remaining distance is shorter than this step, the fish snaps to the destination
        // and a new one is chosen, so it never overshoots.
        if ((destination - currentSwimPosition).magnitude < (nextPosition - currentSwimPosition).magnitude)
        {
            currentSwimPosition = destination;
            CalculateNewDestination();
        }
        else
        {
            currentSwimPosition = nextPosition;
        }

        // Lerp clamps (progress − 0.75) × 4: up to 0.75 the fish only swims, at 0.875 it is
        // halfway, and at 1 it sits at reelInPosition.
        transform.parent.position = Vector3.Lerp(currentSwimPosition, reelInPosition, (progress - 0.75f) * 4);
        transform.rotation = Quaternion.LookRotation(transform.position - fishPullOutPoint + new Vector3(0, 0, 1), Vector3.up);
    }

    private void CalculateNewDestination()
    {
        // Four random weights, normalized to sum to 1, give a point inside the area spanned by the
        // four constraint points. For example, 0.2, 0.4, 0.6 and 0.8 sum to 2 and become 0.1, 0.2,
        // 0.3 and 0.4.
        var randomArr = new float[] { Random.value, Random.value, Random.value, Random.value };
        var prob = 0f;
        for (int i = 0; i < 4; i++)
        {
            prob += randomArr[i];
        }

        var res = Vector3.zero;
        for (int i = 0; i < 4; i++)
        {
            res += fishSwimConstraint[i].position * (randomArr[i] / prob);
        }
        // The point is shifted back by the hook bone's offset from this transform, measured at the
        // moment the destination is chosen.
        destination = res - this.hookBoneOffset;
    }

    public void UpdateCollider()
    {
        // Cancels the parent's scale on the renderer's object; for example, a parent scale of 2
        // gives a local scale of 0.5.
        SkinnedMeshRenderer.gameObject.transform.localScale = new Vector3(1 / transform.parent.localScale.x, 1 / transform.parent.localScale.y, 1 / transform.parent.localScale.z);
        var mesh = new Mesh();
        // BakeMesh captures the current animated pose into a mesh newly created on each call.
        SkinnedMeshRenderer.BakeMesh(mesh);
        // Clearing and then reassigning makes the collider rebuild from the freshly baked mesh.
        meshCollider.sharedMesh = null;
        meshCollider.sharedMesh = mesh;
    }
}
