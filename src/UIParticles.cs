/*
 * Renders the ParticleSystem on the same object inside UI through a hidden child that carries a
 * UIParticleSystem reading from it. The child is created in OnEnable and destroyed in OnDisable.
 * When the particle system's scaling mode is Local, the child's scale matrix is set to the inverse
 * of the canvas root's scale and reapplied in Update whenever that scale changes. The scaling mode
 * is captured in Create and written back to the particle system in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

/// <summary>
/// Lifecycle methods also run in the editor, which is why OnDisable uses DestroyImmediate outside
/// play mode.
/// </summary>
[ExecuteInEditMode]
public class UIParticles : MonoBehaviour
{
    private GameObject instance;
    private UIParticleSystem particleSystem;
    private Transform root;
    private ParticleSystemScalingMode scalingMode;
    /// <summary>
    /// The root scale last applied to the matrix; Update compares against it to detect changes.
    /// </summary>
    private Vector3 cachedScale = Vector3.one;

    /// <summary>
    /// OnEnable runs before Start, so the child normally exists here and the root can be cached.
    /// </summary>
    void Start()
    {
        if (instance != null)
        {
            // GetComponentInParent also checks this object, and .root is the top of the hierarchy,
            // which is normally the canvas.
            root = GetComponentInParent<RectTransform>().root;
            cachedScale = root.localScale;
            instance.transform.localRotation = Quaternion.Inverse(transform.localRotation);
        }
    }

    private void Create()
    {
        // Fix for 3D games (mesh and scale disappearing)
        scalingMode = GetComponent<ParticleSystem>().main.scalingMode;
        Transform canvas = GetComponentInParent<RectTransform>().root;
        if (instance == null)
        {
            instance = new GameObject("Injected Particles");
            // The child is neither shown in the hierarchy nor saved with the scene, so edit-mode
            // runs do not leave it behind.
            instance.hideFlags = HideFlags.HideAndDontSave;
            instance.transform.SetParent(transform, false);
            // The inverse of this object's local rotation cancels that rotation for the child.
            instance.transform.localRotation = Quaternion.Inverse(transform.localRotation);
            cachedScale = canvas.localScale;
        }
        else
        {
            Debug.LogError("Cannot create particle game object instance because it's already created");
        }

        if (particleSystem == null)
        {
            particleSystem = instance.AddComponent<UIParticleSystem>();
            if (scalingMode == ParticleSystemScalingMode.Local)
            {
                // Example: with a canvas scale of 0.5 on every axis, the matrix scales by 2,
                // undoing the canvas scaling.
                particleSystem.SetScaleMatrix(1f / canvas.localScale.x, 1f / canvas.localScale.y, 1f / canvas.localScale.z);
            }
            particleSystem.pSystem = GetComponent<ParticleSystem>();  // if you want to change which particle system it's getting child particles from!
            particleSystem.Initialize();
            // Keeps the particles from blocking pointer events.
            particleSystem.raycastTarget = false;
        }
        else
        {
            Debug.LogError("Cannot add UIParticleSystem component because it's already referenced");
        }
    }

    void Update()
    {
        if (scalingMode == ParticleSystemScalingMode.Local)
        {
            if (root == null)
            {
                root = GetComponentInParent<RectTransform>().root;
            }
            // The matrix is recomputed only when the root scale differs from the cached one.
            if (instance != null && root != null && root.localScale != cachedScale)
            {
                particleSystem.SetScaleMatrix(1f / root.localScale.x, 1f / root.localScale.y, 1f / root.localScale.z);
                cachedScale = root.localScale;
            }
        }
    }

    void OnEnable()
    {
        Create();
        // Create must run first, because particleSystem is assigned there.
        particleSystem.SetEnabled(true);
    }

    void OnDisable()
    {
        if (particleSystem != null)
        {
            particleSystem.SetEnabled(false);
        }
        else
        {
            Debug.LogError("Particle system is null");
        }

        if (instance != null)
        {
            if (Application.isPlaying)
            {
                // Destroy is deferred to the end of the frame; outside play mode DestroyImmediate
                // is used instead.
                Destroy(instance);
            }
            else
            {
                DestroyImmediate(instance);
            }
        }
        else
        {
            Debug.LogError("Cannot destroy instance because it's already null");
        }

        instance = null;
        particleSystem = null;

        // Fix for 3D games (mesh and scale disappearing)
        ParticleSystem.MainModule settings = GetComponent<ParticleSystem>().main;
        // Writes back the scaling mode that Create captured.
        settings.scalingMode = scalingMode;
    }
}
