/*
 * Finds the material on this object's renderers that uses the "_X/Crossbow Scope" shader, and sets
 * its _Opacity. Initialisation runs once, from Awake or from the first SetScopeOpacity call. A
 * failed search is logged and not retried.
 */
namespace Gameplay.Player
{
    using UnityEngine;

    public class ScopeLens : MonoBehaviour
    {
        private Material material;

        private bool initialized;

        private void Awake()
        {
            this.TryToInitialize();
        }

        private void TryToInitialize()
        {
            if (this.initialized) {
                return;
            }

            this.FindMaterial();
            if (this.material == null) {
                Debug.LogError("Couldn't find material with '_X/Crossbow Scope' shader on ScopeLens's gameObject!");
            }

            this.initialized = true;
        }

        private void FindMaterial()
        {
            foreach (var renderer in this.GetComponents<Renderer>()) {
                // Renderer.materials gives this renderer its own material instances, so opacity
                // changes do not reach other objects.
                foreach (var material in renderer.materials) {
                    if (material.shader.name == "_X/Crossbow Scope") {
                        this.material = material;
                        return;
                    }
                }
            }
        }

        public void SetScopeOpacity(float opacity)
        {
            this.TryToInitialize();

            // Example: an opacity of 0 is raised to 0.2, so the lens never fully disappears.
            opacity = Mathf.Clamp(opacity, 0.2f, 1.0f);
            this.material.SetFloat("_Opacity", opacity);
        }
    }
}
