/*
 * Exposes the parts of a room card's UI to RoomView and forwards Unity's OnEnable to an optional
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoomViewConnector : MonoBehaviour
{
    public Button playButton;
    public Button infoButton;
    public Text progressText;
    public Text fisheryName;
    public Text geartext;
    public Text winTrophiesText;
    public Text lossTrophiesText;
    public Text prizeText;
    public Text entryFeeText;
    public Image roomIcon;
    public Transform backgroundParent;
    public Text winMore;
    public Text toUnlock;
    public Text windPower;

    public Animator roomUnlockAnimator;
    public AnimationEventWrapper roomUnlockAnimationWrapper;

    /// <summary>
    /// RoomView shows either the free-entry layout or the entry-fee and prize layouts, never both.
    /// </summary>
    [Header("Free Entry Layout")]
    public GameObject freeEntryLayout;
    public GameObject entryLayout;
    public GameObject prizeLayout;

    /// <summary>
    /// SetRoomLock toggles these objects together.
    /// </summary>
    [Header("Locked/unlocked objects")]
    public GameObject logoRibbon;
    public GameObject lockedBottom;
    public GameObject unlockedBottom;
    public GameObject greyBlend;
    public GameObject trophiesGrey;
    public GameObject trophiesRibbonGrey;

    /// <summary>
    /// Assigned only for room 1; for other rooms it stays null and enabling does nothing.
    /// </summary>
    public Action onEnable;

    private void OnEnable()
    {
        if (onEnable != null)
            onEnable();
    }
}
