/*
 * Shows the old league (taken from the season-end message) beside the current league, together
 * with the player's avatar and trophy count. Closing it pushes DivisionResultsPopup with the same
 * message, so the two popups run in sequence.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PromotionPopup : AWindow<PromotionPopupConnector>
{
    private LeagueUpdate.Types.SeasonEnd seasonEndMsg;

    public PromotionPopup() : base("GUI/LeaguePopups/PromotionPopup", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start(LeagueUpdate.Types.SeasonEnd seasonEndMsg)
    {
        this.seasonEndMsg = seasonEndMsg;

        // oldLeague comes from the message; newLeague is whatever LeaguesManager reports as
        // current now.
        LeagueModel oldLeague = Singleton<Model>.Get.leagues[seasonEndMsg.LeagueId];
        LeagueModel newLeague = Singleton<LeaguesManager>.Get.CurrentLeagueModel();
        connector.leagueImage.sprite = Resources.Load<Sprite>(oldLeague.icon);
        connector.newLeagueImage.sprite = Resources.Load<Sprite>(newLeague.icon);
        connector.leagueName.text = L.Loc(oldLeague.name);
        connector.newLeagueName.text = L.Loc(newLeague.name);

        FacebookManager.Get.SetMyAvatar(connector.avatar);
        connector.trophiesLabel.text = Singleton<Player>.Get.trophies.ToString();

        connector.continueButton.onClick.SetListener(Singleton<WindowManager>.Get.Pop<PromotionPopup>);

        Singleton<WindowManager>.Get.SetBlendActivePop(false);

        // Only the glow object whose index equals a league's glowId is enabled. The loop runs over
        // glowPrev's length, so glowNew must be at least as long.
        for (int i = 0; i < connector.glowPrev.Length; i++)
        {
            connector.glowPrev[i].SetActive(oldLeague.glowId == i);
            connector.glowNew[i].SetActive(newLeague.glowId == i);
        }
    }

    public override void Update()
    {
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void OnFinish()
    {
        Singleton<WindowManager>.Get.Push<DivisionResultsPopup>().Start(seasonEndMsg);
    }
}
