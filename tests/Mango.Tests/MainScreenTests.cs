/*
 * Each test drives the start through GameSession.Run in a development build and starts with the
 * MainScreen commands. Those commands wait, pick localhost, click once and click closeButton
 * before the test's own clicks. Shows splits the printed output at each "windows: " line, and the
 * tests check the window stack and texts of each show by position. The class shares the collection
 * "port8701" with the match tests, so these runs, whose dev server takes port 8701, go one at a
 * time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameSession;

/// <summary>
/// The jobs from the main screen, run as a player runs them through the start, with the game
/// server stand-in answering.
/// </summary>
[Collection("port8701")]
public class MainScreenTests
{
    /// <summary>
    /// Ends in "; " because Start turns each "; " into a line break, so the commands a test appends
    /// begin on their own line.
    /// </summary>
    const string MainScreen = "wait 1; click localhost; wait 3; click; wait 2; click closeButton; wait 1; ";

    [Fact]
    public void BottomBarSwitchesTabsAndTopBarFollowsThePlayer()
    {
        string[] shows = Shows(GameSession.Run(MainScreen + "click gearButton; wait 1; show; click shopButton; wait 1; show; " +
            "click homeButton; wait 1; click PLAY; wait 1; show; click homeButton; wait 1; click rankingButton; wait 1; show; " +
            "click homeButton; wait 1; click addSC; wait 1; show", dev: true));

        // shows[0] follows the gear tab, [1] the shop, [2] the play tab, [3] the ranking tab and
        // [4] the home tab after addSC, in the order the commands call show.
        Assert.Contains("text gearName: Bow", shows[0]);
        Assert.DoesNotContain("button tabButtons0", shows[1]);
        Assert.Contains("text fisheryName: Arena 1", shows[2]);
        Assert.Contains("text entryFeeText: Entry fee 50", shows[2]);
        Assert.Contains("text divisionName: Bronze", shows[3]);
        Assert.Contains("text gold: 1000", shows[3]);
        // The debug panel's addSC adds 10000 coins on the server, and the bar shows its answer.
        Assert.Contains("text gold: 11000", shows[4]);
        Assert.Contains("text gems: 50", shows[4]);
    }

    [Fact]
    public void ProfilesOpenFromTheTopBarAndFromARankingRow()
    {
        // The start logs in once before the server pick; after the reset the pick logs in as a
        // second player, so the ranking holds two.
        string[] shows = Shows(GameSession.Run("wait 1; click resetPlayerPrefsButton; " + MainScreen + "click profileButton; wait 1; show; " +
            "click closeButton; wait 1; click rankingButton; wait 1; click trophyRankingButton; wait 1; show; click Player1; wait 1; show", dev: true));

        // The first line of a show is its window stack; shows[0] is the profile of the second
        // player, the one logged in now.
        Assert.EndsWith("ProfileWindow", shows[0].Split('\n')[0].Trim());
        Assert.Contains("text playerName: Player2", shows[0]);
        Assert.Contains("text coinBalance: 1000", shows[0]);
        Assert.Contains("text rankPosition: 2", shows[1]);
        Assert.Contains("text playerName: Player1", shows[1]);
        Assert.EndsWith("ProfileWindow", shows[2].Split('\n')[0].Trim());
        // \s+ allows only whitespace between the name and closeButton, so Player1 must be the last
        // text before the close button in the profile opened from the row.
        Assert.Matches("text playerName: Player1\\s+button closeButton", shows[2]);
    }

    [Fact]
    public void NameChangeRefusesInvalidNamesAndTakesAValidOne()
    {
        // Three tries: "123", then an empty text (the separator follows "type input " at once),
        // then Robin_1; a show follows each confirm, and the fourth show is taken from the
        // profile.
        string output = GameSession.Run(MainScreen + "click settingsButton; wait 1; click changeNameButton; wait 1; " +
            "type input 123; click confirmButton; wait 1; show; type input ; click confirmButton; wait 1; show; " +
            "type input Robin_1; click confirmButton; wait 1; show; click closeButton; wait 1; click profileButton; wait 1; show", dev: true);
        string[] shows = Shows(output);

        Assert.Contains("ChangeNamePopupWindow", shows[0].Split('\n')[0]);
        Assert.Contains("text invalidNameText: Invalid name", shows[0]);
        Assert.Contains("ChangeNamePopupWindow", shows[1].Split('\n')[0]);
        Assert.Contains("text invalidNameText: Invalid name", shows[1]);
        // The popup refuses both before asking the server.
        Assert.DoesNotMatch(">>> .*ChangeNameRequest", output.Substring(0, output.IndexOf(shows[1])));
        Assert.EndsWith("SettingsWindow", shows[2].Split('\n')[0].Trim());
        Assert.Contains("button changeNameButton (disabled)", shows[2]);
        Assert.Contains("text playerName: Robin_1", shows[3]);
    }

    [Fact]
    public void LanguageChangeReloadsTheSceneWithTheChosenTexts()
    {
        // The switch disposes the game's singletons when the server answers, in the middle of a
        // frame: the offer banner, updated later in that frame, reads the new empty offer manager
        // once before the scene reloads.
        string output = GameSession.Run(MainScreen + "click settingsButton; wait 1; click changeLangButton; wait 1; click LangButton(Clone); wait 2; show; " +
            MainScreen + "click settingsButton; wait 1; show", dev: true, expectedException: "at OfferPackManager.GetRemainingTime");
        string[] shows = Shows(output);

        // Lines with >>> are messages the start sent and those with <<< are the ones it got back,
        // so both the Disconnect request and its answer must appear.
        Assert.Matches(">>> .*Disconnect", output);
        Assert.Matches("<<< .*DisconnectResponse", output);
        // After the reload the start is back at the server pick, which is why MainScreen runs a
        // second time before the next show.
        Assert.Equal("windows: LoginWindow > SelectServerWindow", shows[0].Split('\n')[0].Trim());
        Assert.Contains("text text: SPIELEN", shows[1]);
        Assert.Contains("text playerID: Spieler-ID: 1", shows[1]);
        Assert.Contains("text facebookButton: Verbinden", shows[1]);
    }

    [Fact]
    public void SwitchesAreKeptAcrossARestartAndNobodySignsIn()
    {
        // A data folder the test names itself, so the second run reads the PlayerPrefs.json that
        // the first run wrote.
        string data = Path.Combine(Path.GetTempPath(), "mango-test-" + Guid.NewGuid().ToString("N"));
        string prefs = Path.Combine(data, "PlayerPrefs.json");
        string output = GameSession.Run(MainScreen + "click settingsButton; wait 1; click vibrationButton; click soundButton; " +
            "click facebookButton; click googleButton; click feedbackButton; wait 1; show", dev: true, data: data);

        Assert.Contains("text facebookButton: Connect", Shows(output)[0]);
        Assert.Contains("text googleButton: Connect", Shows(output)[0]);
        Assert.Contains("OpenURL mailto:support@example.com?subject=Support&body=", output);
        // One click each turns vibration and sound off, which the prefs store as 0.
        Assert.Contains("\"vibrations_enabled\":0", File.ReadAllText(prefs));
        Assert.Contains("\"sound_enabled\":0", File.ReadAllText(prefs));

        // After the restart the switch reads off, so one tap turns it on again.
        GameSession.Run(MainScreen + "click settingsButton; wait 1; click vibrationButton; wait 1", dev: true, data: data);

        // The second run clicks only vibration, so it reads 1 while sound stays 0.
        Assert.Contains("\"vibrations_enabled\":1", File.ReadAllText(prefs));
        Assert.Contains("\"sound_enabled\":0", File.ReadAllText(prefs));
    }

    [Fact]
    public void RankingTabsAndASeasonEndWithPromotionAndRewardChest()
    {
        string output = GameSession.Run(MainScreen + "click rankingButton; wait 1; click trophyRankingButton; wait 1; show; " +
            "click leagueButton; wait 1; show; click showDivisionsButton; wait 1; show; click homeButton; wait 1; " +
            "click end_leagues; wait 2; show; click continueButton; wait 2; show; click continueButton; wait 2; show; click continueButton; wait 2; show", dev: true);
        // Seven shows: [0] the trophy tab, [1] the league tab, [2] the division list, then one
        // after end_leagues and one after each continue: the division popup, the promotion, the
        // results and the chest.
        string[] shows = Shows(output);

        Assert.Matches("<<< .*RankingResponse", output);
        Assert.Contains("text rankPosition: 1", shows[0]);
        Assert.Contains("text playerName: Player1", shows[0]);
        Assert.Contains("text divisionName: Bronze", shows[1]);
        Assert.Contains("text counter: 6D 23H", shows[1]);
        Assert.Contains("text divisionNameText: Gold", shows[2]);
        Assert.Contains("text divisionNameText: Bronze", shows[2]);
        Assert.EndsWith("DivisionPopup", shows[3].Split('\n')[0].Trim());
        Assert.EndsWith("PromotionPopup", shows[4].Split('\n')[0].Trim());
        Assert.Contains("text newLeagueName: Silver", shows[4]);
        Assert.EndsWith("DivisionResultsPopup", shows[5].Split('\n')[0].Trim());
        Assert.Contains("text resultText: Promotion", shows[5]);
        // Seen results (LeagueResultsSeen) bring the reward chest; the server grants its 60 coins.
        Assert.EndsWith("ChestOpeningWindow", shows[6].Split('\n')[0].Trim());
        // 1060 is the starting 1000 plus the chest's 60.
        Assert.Contains("text gold: 1060", shows[6]);
    }

    [Fact]
    public void RoomDetailsOpenFromARoomCardsInfoButtonAndClose()
    {
        string[] shows = Shows(GameSession.Run(MainScreen + "click PLAY; wait 1; click Arena 2/infoButton; wait 1; show; click closeButton; wait 1; show", dev: true));

        // The details window opens on top of the main screen, and closing it leaves the main
        // screen on top again.
        Assert.EndsWith("> MainScreenWindow > RoomDetailsWindow", Windows(shows[0]));
        Assert.EndsWith("> MainScreenWindow", Windows(shows[1]));
    }

    [Fact]
    public void PowerplayInfoOpensOnTheFirstTapOnly()
    {
        // A press followed by a release on the powerplay makes one tap; the commands tap it twice,
        // with continue clicked in between.
        string output = GameSession.Run(MainScreen + "click PLAY; wait 1; click Arena 1; wait 1; " +
            "press powerplayPrefab(Clone); release powerplayPrefab(Clone); wait 1; show; click continueButton; wait 1; " +
            "press powerplayPrefab(Clone); release powerplayPrefab(Clone); wait 1; show", dev: true);
        string[] shows = Shows(output);

        Assert.EndsWith("PowerPlaySelectionWindow > PowerplayInfoPopupWindow", shows[0].Split('\n')[0].Trim());
        Assert.Contains("text title: Speed", shows[0]);
        Assert.Contains("button continueButton", shows[0]);
        // The server takes the first tap (PowerplayFirstTap) and sends the powerplays back.
        Assert.Matches("<<< .*PowerplayUpdate", output);
        // The second tap opens no info popup, so the selection window stays on top.
        Assert.EndsWith("PowerPlaySelectionWindow", shows[1].Split('\n')[0].Trim());
    }
}
