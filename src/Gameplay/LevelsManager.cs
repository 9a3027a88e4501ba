/*
 * Holds per-scene level configurations and, in the editor, rebuilds each level's enemy spawn list
 * from simplified editor entries when the applyEditors toggle is ticked. Looking up a scene name
 * returns the first level whose sceneName matches.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Audio;
using Gameplay.Enemies;
using Shooting;
using UnityEngine;

namespace Gameplay
{
	public class LevelsManager : BetterSingleton<LevelsManager>
	{
		public List<LevelConfig> levels = new List<LevelConfig> {new LevelConfig()};

		public List<LevelEditor> levelEditors;
		public bool              applyEditors;

		private void OnValidate()
		{
			if (applyEditors)
			{
				applyEditors = false;

				// Editor i writes into levels[i], so levels must have at least as many entries as
				// levelEditors, or the indexing throws; the toggle is reset first so each tick
				// rebuilds once.
				for (int i = 0; i < levelEditors.Count; i++)
				{
					LevelEditor editor = levelEditors[i];

					levels[i].enemies = new List<EnemiesSpawnConfiguration>();

					foreach (LevelEditor.SimplifiedEnemyConfig c in editor.configs)
					{
						levels[i].enemies.Add(new EnemiesSpawnConfiguration
						{
							spawnOnStart = (uint) c.count,
							enemy        = c.enemy,
							movement     = c.movement,
							delayStart   = c.time
						});
					}
				}
			}
		}

		/// <summary>
		/// First throws InvalidOperationException when no level matches, and a level with a null
		/// sceneName throws NullReferenceException when it is reached.
		/// </summary>
		public LevelConfig GetCurrentLevelConfig(string sceneName) =>
			levels.First(x => x.sceneName.Equals(sceneName));
	}
}
