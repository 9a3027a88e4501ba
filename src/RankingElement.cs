/*
 * Drives one recycled row of a barrel-scrolled ranking list. When the scroll moves the row to
 * index i, OnPositionChanged picks its data source from the window on top, which may be a
 * DivisionPopup, a DivisionRankUpPopup or the main RankingWindow. It then either fills the row
 * with a player through Fill or turns it into a separator for omitted positions, the promotion
 * zone or the relegation zone. A null entry in the source list marks a zone separator. Avatars
 * load asynchronously and are matched back to the row by Facebook id, and the animation methods
 * let the rank-up popup run the row's animator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Com.Dorvoro.Roommultiplayer.Messages;
using Com.Dorvoro.Mango.Pvp.Messages;

public class RankingElement : MonoBehaviour, IBarrelChanged
{
    public Image background;
    public Text rankPosition;
    public Image prizeImage;
    public Button prizeButton;
    public Image imageAvatar;
    public Text playerName;
    public Text trophies;
    public Sprite defaultSlot;
    public Sprite playerSlot;
    public GameObject playerInfo;
    public GameObject ommitedPositionsInfo;
    public GameObject promotionZoneInfo;
    public GameObject relegationZoneInfo;
    public Text ommitedPositionsText;
    public Animator rankUpPopupAnimator;
    /// <summary>
    /// Looked up lazily from MainScreenWindow by the first OnPositionChanged call that gets past
    /// the division popup checks. It stays null while only those popups use the row.
    /// </summary>
    RankingWindow rankingWindow;
    public Sprite defaultChestSprite;
    public GameObject trophyImage;
    public GameObject coinImage;
    public Material defaultBackgroundMaterial;
    [HideInInspector]
    public long playerId;
    /// <summary>
    /// Facebook id of the player last filled, which OnGetAvatar uses to drop answers for a player
    /// the row no longer shows.
    /// </summary>
    string fbAvatarId = string.Empty;

    /// <summary>
    /// Opens the shown player's profile unless the ranking window exists and is in divisions mode.
    /// While no ranking window has been resolved, the profile always opens.
    /// </summary>
    public void OnClick()
    {
        if (rankingWindow == null || rankingWindow.CurrentRankingType != RankingType.Divisions)
        {
            WindowManager.Get.Push<ProfileWindow>().Start(playerId);
        }
    }

    public void OnPositionChanged(int i)
    {
        // The DivisionPopup carries its own ranking, positions and season-end league id, so this
        // branch never touches the ranking window.
        if (WindowManager.Get.Current() is DivisionPopup)
        {
            DivisionPopup divisionPopup = WindowManager.Get.Current() as DivisionPopup;
            if (divisionPopup.ranking[i] == null)
            {
                // A null entry is a zone separator: the promotion index gives the promotion zone,
                // and any other null gives relegation.
                if (i == divisionPopup.promotionZoneIndex)
                {
                    ShowPromotionZone();
                }
                else
                {
                    ShowRelegationZone();
                }
            }
            else
            {
                LeagueUpdate.Types.LeaguePosition currentPosition = divisionPopup.playerToPosition[divisionPopup.ranking[i].Player.Id];
                Fill(divisionPopup.ranking[i], currentPosition, Model.Get.GetLeagueReward(divisionPopup.seasonEndMsg.LeagueId, currentPosition.Postion));
            }
            return;
        }
        // Rows shown inside a DivisionResultsPopup are left unchanged.
        if (WindowManager.Get.Current() is DivisionResultsPopup)
        {
            return;
        }

        if (rankingWindow == null)
        {
            rankingWindow = MainScreenWindow.Get.RankingWindow;
        }

        if (WindowManager.Get.Current() is DivisionRankUpPopup)
        {
            // The rank-up popup supplies the list, but separators are matched against the ranking
            // window's promotion index and positions come from LeaguesManager.
            List<PlayerRank> ranking = (WindowManager.Get.Current() as DivisionRankUpPopup).Ranking;
            if (ranking[i] == null)
            {
                if(i == rankingWindow.promotionZoneIndex)
                {
                    ShowPromotionZone();
                }
                else
                {
                    ShowRelegationZone();
                }
            }
            else
            {
                var currentPosition = LeaguesManager.Get.playerToPosition[ranking[i].Player.Id];
                Fill(ranking[i], currentPosition, Model.Get.GetLeagueReward(LeaguesManager.Get.leagueId, currentPosition.Postion));
            }
            return;
        }

        // The last top-player slot is the placeholder appended when a gap exists. For example,
        // with 10 real top players plus the placeholder, index 10 becomes the omitted-positions
        // row. After a league update topPlayers is empty, so TopPlayersCount - 1 is -1, no index
        // matches and OmmittedPositions is not read.
        if (i == rankingWindow.TopPlayersCount - 1 && rankingWindow.OmmittedPositions > 0)
        {
            ShowOmmitedSlot();
        }
        else if (rankingWindow.CurrentRankingType == RankingType.LeagueRanking && rankingWindow.CurrentRanking[i] == null)
        {
            if (i == rankingWindow.promotionZoneIndex)
            {
                ShowPromotionZone();
            }
            else
            {
                ShowRelegationZone();
            }
        }
        else
        {
            // Only league rows get a league position and reward. Trophy rows pass null for both,
            // which makes Fill show trophies and hide the prize.
            var currentPosition = rankingWindow.CurrentRankingType == RankingType.LeagueRanking ? LeaguesManager.Get.playerToPosition[rankingWindow.CurrentRanking[i].Player.Id] : null;
            Fill(rankingWindow.CurrentRanking[i], currentPosition, currentPosition == null ? null : Model.Get.GetLeagueReward(LeaguesManager.Get.leagueId, currentPosition.Postion));
        }
    }

    private void ShowOmmitedSlot()
    {
        // SetPlayerInfo(false) already shows the omitted-positions block and hides the player
        // part, so only the count text is set here.
        SetPlayerInfo(false);
        // For example, 46 omitted positions gives "46 " followed by the localized league_positions
        // text.
        ommitedPositionsText.text = rankingWindow.OmmittedPositions + " " + L.Loc("league_positions");
        promotionZoneInfo.SetActive(false);
        relegationZoneInfo.SetActive(false);
        background.gameObject.SetActive(true);
    }

    private void ShowPromotionZone()
    {
        SetPlayerInfo(false);
        // Turns off the omitted-positions block that SetPlayerInfo(false) switched on, leaving
        // only the promotion marker visible.
        ommitedPositionsInfo.SetActive(false);
        promotionZoneInfo.SetActive(true);
        relegationZoneInfo.SetActive(false);
        background.gameObject.SetActive(true);
    }

    private void ShowRelegationZone()
    {
        SetPlayerInfo(false);
        // Same as the promotion case, but leaves only the relegation marker visible.
        ommitedPositionsInfo.SetActive(false);
        promotionZoneInfo.SetActive(false);
        relegationZoneInfo.SetActive(true);
        background.gameObject.SetActive(true);
    }

    private void SetPlayerInfo(bool value)
    {
        // The player info and the omitted-positions block are mutually exclusive. Both zone
        // markers are hidden here and switched back on by the callers that need them.
        ommitedPositionsInfo.SetActive(!value);
        playerInfo.SetActive(value);
        promotionZoneInfo.SetActive(false);
        relegationZoneInfo.SetActive(false);
        background.gameObject.SetActive(true);
    }

    public void Fill(PlayerRank player, LeagueUpdate.Types.LeaguePosition leaguePosition = null, LeagueRewardModel leagueReward = null)
    {
        SetPlayerInfo(true);
        background.gameObject.SetActive(true);
        ColorController colorController = GlobalManager.instance.colorController;
        bool playerElement = Player.Get.IsMe(player.Player.Id);
        // The local player's row gets the player slot sprite with no material and green text.
        // Other rows get the default slot, its material and dark blue text.
        if (playerElement)
        {
            background.sprite = playerSlot;
            background.material = null;
        }
        else
        {
            background.sprite = defaultSlot;
            background.material = defaultBackgroundMaterial;
        }
        playerName.color = playerElement ? colorController.greenSlotColor : colorController.darkBlueColor;
        trophies.color = playerElement ? colorController.greenSlotColor : colorController.darkBlueColor;
        playerId = player.Player.Id;
        fbAvatarId = player.Player.FacebookUserId;
        rankPosition.text = player.Rank.ToString();
        // The rank text is reset to y 0 on every fill because a recycled row may still carry the
        // -25 offset used when a reward icon is shown.
        rankPosition.transform.localPosition = new Vector2(rankPosition.transform.localPosition.x, 0);
        playerName.text = player.Player.Name;
        trophies.text = player.Player.Trophies.ToString();
        // The default avatar stays visible until the asynchronous request answers in OnGetAvatar.
        imageAvatar.sprite = GlobalManager.instance.spriteController.defaultAvatar;
        FacebookManager.Get.GetAvatar(player.Player.FacebookUserId, OnGetAvatar);
        // League rows show the coin icon and the league score, and trophy rows show the trophy
        // icon and trophy count.
        trophyImage.SetActive(leaguePosition == null);
        coinImage.SetActive(leaguePosition != null);
        if (leaguePosition != null)
        {
            prizeImage.gameObject.SetActive(true);
            if (leagueReward != null)
            {
                // Resolves the reward's chest id to its chest, then the chest's type, then that
                // type's icon path, and loads the icon from Resources.
                prizeImage.sprite = Resources.Load<Sprite>(Model.Get.chestTypes[Model.Get.chests[leagueReward.chestId].type].icon);
                prizeImage.color = Color.white;
                prizeButton.onClick.SetListener(() =>
                {
                    WindowManager.Get.Push<ChestPopup>().Start(Model.Get.chests[leagueReward.chestId], -1, EChestPopupType.League);
                });
                // Moves the rank number down to make room for the chest icon.
                rankPosition.transform.localPosition = new Vector2(rankPosition.transform.localPosition.x, -25);
            }
            else
            {
                // Without a reward the image stays active but fully transparent and the button has
                // no listeners, so the slot keeps its place but shows nothing and does nothing.
                prizeImage.sprite = null;
                Color color = Color.black;
                color.a = 0;
                prizeImage.color = color;
                prizeButton.onClick.RemoveAllListeners();
                rankPosition.transform.localPosition = new Vector2(rankPosition.transform.localPosition.x, 0);
            }

            // League rows overwrite the rank and count texts set above with the league position
            // and score.
            trophies.text = leaguePosition.Score.ToString();
            rankPosition.text = leaguePosition.Postion.ToString();
        }
        else
        {
            prizeImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Callback for FacebookManager.GetAvatar. A row can be refilled for another player before the
    /// answer arrives, so an answer for an older id is dropped.
    /// </summary>
    public void OnGetAvatar(string id, Sprite sprite)
    {
        if (fbAvatarId != id)
        {
            return; // received avatar response does not match this element
        }

        // Unity's object truth test also skips an Image that has been destroyed in the meantime.
        if (imageAvatar)
        {
            imageAvatar.sprite = sprite;
        }
    }

    public void BeginStartAnimation()
    {
        // IsPlayer tells the animator whether this row is the local player's, and the Start
        // trigger begins the row's start animation.
        rankUpPopupAnimator.SetBool("IsPlayer", Player.Get.playerID == playerId);
        rankUpPopupAnimator.SetTrigger("Start");
    }

    public void OnFinishStartAnimation()
    {
        WindowManager.Get.GetWindow<DivisionRankUpPopup>().ShowAnimation();
    }

    public void BeginEndAnimation()
    {
        rankUpPopupAnimator.SetTrigger("End");
    }
}
