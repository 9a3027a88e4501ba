/*
 * Keeps the list of arenas, each with an unlock flag and a list of level indices, and persists it
 * as JSON in PlayerPrefs under one key. activeArena picks which arena's levels the game uses:
 * SetActiveArena sets it, and FilterLevels and GetLevelFromActiveArena read it as an index into
 * arenas.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Arena
{
    [System.Serializable]
    public class ArenaManager
    {
        const string PREFSKEY = "arenas";
        [SerializeField]
        public ArenaList arenaList = new ArenaList();
        public int activeArena = 0;
        [ContextMenu("Save the thing")]
        public void TestSave()
        {
            UnblockArena(0);
        }
        /// <summary>
        /// The index must lie inside arenas, and the change is saved at once by writing the whole
        /// list.
        /// </summary>
        public void UnblockArena(int arenaIndex)
        {
            arenaList.arenas[arenaIndex].Unblock();
            Save();
        }

        public int GetLevelFromActiveArena()
        {
            // Takes the first entry, so an arena with no levels throws here.
            return arenaList.arenas[activeArena].levels[0];
        }
        public void Save()
        {
            var jsonText = JsonUtility.ToJson(arenaList);
            PlayerPrefs.SetString(PREFSKEY, jsonText);
            PlayerPrefs.Save();
            Debug.Log(jsonText);
        }

        internal void SetActiveArena(int roomId)
        {
            activeArena = roomId;
        }

        /// <summary>
        /// Maps the active arena's level indices onto the given configs in stored order: indices
        /// [2, 0] give config 2 then config 0, and a repeated index repeats its config.
        /// </summary>
        internal List<LevelConfig> FilterLevels(List<LevelConfig> levelConfigs)
        {
            List<LevelConfig> configs = new List<LevelConfig>();

            foreach (var levelIndex in arenaList.arenas[activeArena].levels)
            {
                configs.Add(levelConfigs[levelIndex]);
            }
            return configs;
        }

        [ContextMenu("Load the thing")]
        public void Load()
        {
            // With no saved key this reads an empty string, and the current arenaList is kept.
            // Otherwise the result of parsing replaces arenaList.
            var jsonText = PlayerPrefs.GetString(PREFSKEY);
            if (string.IsNullOrEmpty(jsonText)) return;
            arenaList = JsonUtility.FromJson<ArenaList>(jsonText);
        }
    }

    [System.Serializable]
    public class ArenaList
    {
        /// <summary>
        /// Starts with one default arena, so index 0 exists before anything is loaded.
        /// </summary>
        public List<Arena> arenas = new List<Arena> { new Arena() };
    }

    [System.Serializable]
    public class Arena
    {
        [SerializeField]
        public bool isUnblocked;
        public string arenaName;
        [SerializeField]
        public bool isEnabled = true;
        [SerializeField]
        public List<int> levels = new List<int>();

        public void Unblock()
        {
            isUnblocked = true;
        }
    }
}
