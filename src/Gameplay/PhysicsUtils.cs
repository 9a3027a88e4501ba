/*
 * Drops a point onto the Obstacles layer by casting a ray down from 999 units above it. With no
 * hit, it logs a warning and returns the point unchanged.
 */
using UnityEngine;

namespace Gameplay {
  public static class PhysicsUtils {
    public static Vector3 FindGroundAtPos(Vector3 pos) {
      var hit = new RaycastHit();
      var mask = LayerMask.GetMask("Obstacles");
      if (!Physics.Raycast(pos + Vector3.up * 999, Vector3.down, out hit, float.MaxValue, mask)) {
        Debug.LogWarning("Couldn't raycast ground pos... Probably something tried to be spawned outside of the terrain!");
        return pos;
      }
      return hit.point;
    }
  }
}
