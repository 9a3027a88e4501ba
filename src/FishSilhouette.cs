using UnityEngine;

/// <summary>
/// Marks a swimming fish that can be cast at: which fish it is, its stars and its stencil material.
/// </summary>
public class FishSilhouette : MonoBehaviour
{
    public FishModel fishModel;
    public int stars;
    public Material stencilMaterial;

    private FishSpine spine;

    private void Awake()
    {
        spine = GetComponent<FishSpine>();
    }

    /// <summary>
    /// The point the aim helper marks: targetHelperPosition of the fish model runs from the head
    /// (0) to the last bone of the spine (1).
    /// </summary>
    public Vector3 GetTargetHelperCenter()
    {
        GameObject[] bones = spine.spine;
        return Vector3.Lerp(bones[0].transform.position, bones[bones.Length - 1].transform.position, fishModel.targetHelperPosition);
    }
}
