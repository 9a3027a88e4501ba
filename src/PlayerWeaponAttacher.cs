/*
 * Dresses the player weapon from the chosen gear. The arrow gear's prefab, loaded from Resources
 * by path, supplies the material for the held arrow mesh, and the scope gear's prefab is
 * instantiated under the scope mount. Both overloads feed the same two path-based steps.
 */
using Gameplay.Player;
using UnityEngine;

public class PlayerWeaponAttacher : MonoBehaviour
{
	[Header("Gear2 - Scope")]
	public Transform scopeSpawnTransform;

	[Header("Gear3 - Arrow")]
	public SkinnedMeshRenderer arrowMeshRenderer;

	private Material arrowMaterial;

	public void SetGearAttachments(Game.GameplayGear gear)
	{
		SetArrowMaterial(gear.gear3PrefabPath);
		SetScope(gear.gear2PrefabPath);
	}

	public void SetGearAttachments(GearModel scopeModel,
	                               GearModel arrowModel)
	{
		SetArrowMaterial(arrowModel.model);
		SetScope(scopeModel.model);
	}

	private void SetArrowMaterial(string path)
	{
		GameObject pref = Resources.Load<GameObject>(path);
		// The loaded prefab needs an Arrow with an arrowRenderer among its children; the prefab's
		// shared material is assigned directly to the mesh.
		arrowMaterial               = pref.GetComponentInChildren<Arrow>().arrowRenderer.sharedMaterial;
		arrowMeshRenderer.sharedMaterial = arrowMaterial;
	}

	private void SetScope(string path)
	{
		GameObject pref      = Resources.Load<GameObject>(path);
		// Each call adds another scope instance under the mount; existing children are not removed
		// here.
		var        scopeGear = Instantiate(pref, scopeSpawnTransform, false);
	}
}
