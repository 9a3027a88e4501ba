using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;

/// <summary>
/// Which fisheries the player has unlocked and the trophies won in each, from UnlocksUpdate.
/// </summary>
public class UnlocksManager : Singleton<UnlocksManager>
{
    public int currentFisheryId;
    private Dictionary<int, int> roomTrophies = new Dictionary<int, int>();

    public event Action OnChange;
    public event Action OnRoomUnlocked;

    /// <summary>
    /// The login's unlocks also say whether the first-time tutorial is still to be played.
    /// </summary>
    public void Init(UnlocksUpdate msg)
    {
        Singleton<TutorialManager>.Get.IsTutorial = !msg.TutorialFinished;
        currentFisheryId = msg.CurrentFisheryId;
        OnUnlocksUpdate(msg);
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<UnlocksUpdate>(OnUnlocksUpdate, this);
    }

    public bool IsLocked(int roomId)
    {
        return roomId > currentFisheryId;
    }

    public int RoomTrophies(int roomId)
    {
        int trophies;
        roomTrophies.TryGetValue(roomId, out trophies);
        return trophies;
    }

    /// <summary>
    /// A higher fishery id than before means a room was unlocked.
    /// </summary>
    private void OnUnlocksUpdate(UnlocksUpdate msg)
    {
        bool unlocked = msg.CurrentFisheryId > currentFisheryId;
        currentFisheryId = msg.CurrentFisheryId;
        roomTrophies = msg.RoomTrophies.ToDictionary(r => r.RoomId, r => r.Trophies);

        if (OnChange != null)
        {
            OnChange();
        }
        if (unlocked && OnRoomUnlocked != null)
        {
            OnRoomUnlocked();
        }
    }
}
