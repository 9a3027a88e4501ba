/*
 * Groups inspector-assigned sprites for currencies, chest slots, buttons and gear, along with
 * per-rarity sprite sets looked up by rarity id.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteController : MonoBehaviour {

    public Sprite defaultAvatar;

    [Header("Currency")]
    public Sprite scIcon;
    public Sprite hcIcon;
    public Sprite biggerHcIcon;
    public Sprite biggerScIcon;
    
    [Header("Chests slots backgrounds")]
    public Sprite lockedChestDuel;
    public Sprite readyChestDuel;
    public Sprite chestUnlockingDuel;
    public Sprite noChestDuel;
    public Sprite readyChestFree;
    public Sprite inProgressChestRound;
    public Sprite noChestFreeOrRound;

    [Header("Free coins button backgrounds")]
    public Sprite noFreeCoinsButton;
    public Sprite availableFreeCoinsButton;

    [Header("Gear")]
    public Sprite maxLevelBar;
    public Sprite normalBar;
    public List<RarityDesc> rarities;

    /// <summary>
    /// Serializable so that rarity entries can be edited as a list in the inspector.
    /// </summary>
    [System.Serializable]
    public class RarityDesc {
        public int id;
        public Sprite bar;
        public Sprite levelIcon;
        public Sprite beforeDuelSlot;
    }

    /// <summary>
    /// Linear search that returns the first entry whose id matches, or null when none does, so
    /// callers must handle null.
    /// </summary>
    public RarityDesc getRarity(int id) {
        for (int i = 0; i < rarities.Count; i++) {
            if (rarities[i].id == id)
                return rarities[i];
        }
        return null;
    }
 }
