/*
 * Shows one player's profile stats. Start stores the player id, registers OnPlayerProfileResponse
 * as the response handler and sends the request without its own callback. The data therefore
 * arrives through that registration, which OnFinish removes. The handler fills the labels, loads
 * the avatar asynchronously and shows the coin balance only when the profile belongs to the local
 * player.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ProfileWindow : AWindow<ProfileWindowConnector>
{
    /// <summary>
    /// Holds -1 until Start stores the requested id; the response handler reads it to decide
    /// whether to show coins.
    /// </summary>
    private long currentPlayerId = -1;

    public ProfileWindow() : base("GUI/MainScreen/ProfileWindow", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start(long playerID)
    {
        PlayerProfileRequest request = new PlayerProfileRequest();
        request.PlayerId = playerID;

        currentPlayerId = playerID;
        
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<PlayerProfileResponse>(OnPlayerProfileResponse, this);
        Singleton<ConnectionHandler>.Get.SendRequest<PlayerProfileResponse>(request, null);

        connector.closeButton.onClick.AddListener(() => Singleton<WindowManager>.Get.Pop<ProfileWindow>());

        connector.coinBalanceObject.SetActive(false);
    }

    private void OnPlayerProfileResponse(PlayerProfileResponse msg)
    {
        connector.playerName.text = msg.PlayerName;
        connector.trophies.text = msg.Trophies.ToString();

        // The default avatar stays visible until OnAvatarGet replaces it.
        connector.avatar.sprite = GlobalManager.instance.spriteController.defaultAvatar;
        FacebookManager.Get.GetAvatar(msg.FacebookId, OnAvatarGet);

        connector.coinBalance.text = msg.Coins.ToString();
        connector.totalEarned.text = msg.TotalEarnedCoins.ToString();

        int duelsPlayed = msg.DuelsPlayed;
        int gamesWon = msg.GamesWon;

        float winPercentage = 0.0f;

        connector.duelsPlayed.text = duelsPlayed.ToString();

        // Guards against dividing by zero: with no duels the label reads "0.0%", and 7 wins in 20
        // duels gives 35.0, shown as "35.0%".
        if (duelsPlayed > 0)
        {
            winPercentage = (float)gamesWon / duelsPlayed * 100.0f;
        }

        connector.winPercentage.text = winPercentage.ToString("0.0") + "%";
        connector.gamesWon.text = gamesWon.ToString();


        connector.winStreak.text = msg.WinStreak.ToString();

        RoomModel bestFishery = Singleton<Model>.Get.rooms[msg.BestFisheryID];
        // Joins the numbered room label with the localized room name, both looked up by the same
        // id.
        connector.bestFishery.text = L.Loc("room_no", "fishery_no", msg.BestFisheryID.ToString()) + ", " + L.Loc(bestFishery.name);

        connector.coinBalance.gameObject.SetActive(Singleton<Player>.Get.IsMe(currentPlayerId));
        connector.coinBalanceObject.SetActive(Singleton<Player>.Get.IsMe(currentPlayerId));

        // Division name and icon come from LeaguesManager.CurrentLeagueModel(), not from the
        // response message.
        connector.divisionName.text = L.Loc(Singleton<LeaguesManager>.Get.CurrentLeagueModel().name);
        connector.divisionImage.sprite = Resources.Load<Sprite>(Singleton<LeaguesManager>.Get.CurrentLeagueModel().icon);
    }

    private void OnAvatarGet(string id, Sprite image)
    {
        // Clearing the material lets the fetched sprite render with the Image's default material.
        connector.avatar.material = null;

        connector.avatar.sprite = image;
    }

    public override void OnFinish()
    {
        Singleton<ConnectionHandler>.Get.UnregisterResponseCallback<PlayerProfileResponse>(OnPlayerProfileResponse, this);
    }

    public override void OnFreeze()
    {

    }

    public override void OnUnfreeze()
    {

    }

    private void OnPlayerMessage(PlayerMessage msg)
    {
        connector.playerName.text = msg.Name;
    }

    public override void Update()
    {

    }
}
