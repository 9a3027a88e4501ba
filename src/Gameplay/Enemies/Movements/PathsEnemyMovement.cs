/*
 * Supplies paths to derived movements. Init converts each authored path from this object's local
 * space into world points dropped onto the ground, then builds an enumerator over them chosen by
 * mode. GetNextPath advances that enumerator, so Init must run first. The Path objects it returns
 * are shared between callers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  [System.Serializable]
  public class Path {
    /// <summary>
    /// Starts with one point at the origin; the world copies clear it before they are filled.
    /// </summary>
    public List<Vector3> points = new List<Vector3>{Vector3.zero};
  }

  public abstract class PathsEnemyMovement : EnemyMovement {
    public enum Mode {
      QUEUED_PATHS,
      RANDOM_PATHS,
    }

    public Mode mode;
    /// <summary>
    /// The default path runs from one to twenty-five units along local forward.
    /// </summary>
    public List<Path> paths = new List<Gameplay.Enemies.Movements.Path>() {
      new Path() { points = new List<Vector3>(){Vector3.forward, Vector3.forward * 25} }
    };

    private IEnumerator<Path> pathsEnumerator;
    private List<Path> worldPaths = new List<Path>();

    public override void Init() {
      CalculateWorldCoords();
      PrepareEnumerator();
    }

    private void CalculateWorldCoords() {
      foreach (var path in paths) {
        var worldPath = new Path();
        worldPath.points.Clear();
        for (int i = 0; i < path.points.Count; i++) {
          worldPath.points.Add(LocalToWorldGroundPos(path.points[i]));
        }
        worldPaths.Add(worldPath);
      }
    }

    private Vector3 LocalToWorldGroundPos(Vector3 localPoint) {
      var worldPos = transform.TransformPoint(localPoint);
      return PhysicsUtils.FindGroundAtPos(worldPos);
    }

    private void PrepareEnumerator() {
      if (mode == Mode.QUEUED_PATHS)
        pathsEnumerator = Common.Utils.Enumerators.Loop(worldPaths);
      else if (mode == Mode.RANDOM_PATHS)
        pathsEnumerator = Common.Utils.Enumerators.RandomButNotPrevious(worldPaths);
    }

    protected Path GetNextPath() {
      pathsEnumerator.MoveNext();
      return pathsEnumerator.Current;
    }

    /// <summary>
    /// Replaces the final point of every world path in place, which affects any enemy already
    /// holding one of these paths.
    /// </summary>
    protected void SnapLastPointToPosition(Vector3 position) {
      foreach (var path in worldPaths)
        path.points[path.points.Count - 1] = position;
    }
  }
}
