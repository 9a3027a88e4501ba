using System;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;

/// <summary>
/// The local player's account: id, name, currencies and trophies, refreshed by every PlayerMessage.
/// </summary>
public class Player : Singleton<Player>
{
    public long playerID;
    public string playerName;
    public int softCurrency;
    public int hardCurrency;
    public double trophies;
    public int changeNameLeft;

    public event Action<Player> OnChange;

    public bool CanChangeName
    {
        get { return changeNameLeft > 0; }
    }

    /// <summary>
    /// Applies the login's player data, then listens for the PlayerMessage that answers each
    /// PlayerRequest or comes unasked.
    /// </summary>
    public void Init(PlayerMessage msg)
    {
        Refresh(msg);
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<PlayerMessage>(Refresh, this);
    }

    public void Refresh(PlayerMessage msg)
    {
        playerID = msg.Id;
        playerName = msg.Name;
        softCurrency = msg.Gold;
        hardCurrency = msg.HardCurrency;
        trophies = msg.Trophies;
        changeNameLeft = msg.ChangeNameLeft;
        // Kept for the name sent with the next LoginRequest.
        PlayerPrefs.SetString("PlayerName", playerName);

        if (OnChange != null)
        {
            OnChange(this);
        }
    }

    public bool HasEnoughSC(int amount)
    {
        return softCurrency >= amount;
    }

    public bool HasEnoughHC(int amount)
    {
        return hardCurrency >= amount;
    }

    public bool IsMe(long id)
    {
        return playerID == id;
    }
}
