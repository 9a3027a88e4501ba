using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameSession;

/// <summary>
/// The match jobs from the start, with the game server stand-in playing the server's part.
/// </summary>
[Collection("port8701")]
public class MatchTests
{
    [Fact]
    public void NewPlayersTutorialRunsToItsEndAndTheServerRemembersIt()
    {
        // "hit": the shot and the collision that the missing bow animations and physics would make.
        string output = GameSession.Run("wait 3; click; wait 8; show; hit; wait 5; show; click battleButton; wait 2; show; click continueButton; wait 2; show",
            then: "wait 3; click; wait 3; show");

        Assert.Contains("windows: LoginWindow > MainScreenWindow > ShootingTutorialWindow" + System.Environment.NewLine, output);
        Assert.Contains("text text: Pull to aim", output);
        Assert.Contains("windows: LoginWindow > MainScreenWindow > ShootingTutorialWindow > EndTutorialPopup", output);
        Assert.Contains("text text: Well done! You are ready for your first duel.", output);
        Assert.Contains("windows: LoginWindow > MainScreenWindow > TutorialGameRulesPopup", output);
        // The second start by the same player goes to the main screen, without the tutorial.
        string second = output.Substring(output.LastIndexOf("<color=orange>LoginWindow<"));
        Assert.Contains("windows: LoginWindow > MainScreenWindow > OfferPackPopup", second);
        Assert.DoesNotContain("ShootingTutorialWindow", second);
    }

    const string Tutorial = "wait 3; click; wait 8; hit; wait 5; click battleButton; wait 2; click continueButton; wait 2; click closeButton; wait 1; ";

    [Fact]
    public void LeavingMatchmakingGoesBackAndADuelIsWonByAHitThatScores()
    {
        // A new player's tutorial first (see the test above), then matchmaking left before the
        // server's player sits down, then a duel in room 1: the server's player sits down after
        // 3 s and the first mini round starts about 4 s later.
        string output = GameSession.Run(Tutorial + "click Arena 1; wait 1; click playButton; wait 1; click backButton; wait 2; show; " +
            "click Arena 1; wait 1; click playButton; wait 10; hit; wait 3; show; wait 28; show; click playAgainNoButton; wait 2; show", model: ShortModel(6));
        string[] shows = Shows(output);

        Assert.Matches("<<< .*LeaveRoomResponse", output);
        Assert.Equal("windows: LoginWindow > MainScreenWindow", Windows(shows[0]));
        Assert.Contains("text gold: 1000", shows[0]);
        Assert.EndsWith("> MainScreenWindow > ShootingGameWindow", Windows(shows[1]));
        // The hit's points count up on the screen.
        Assert.Matches("text scoreMe: [1-9]", shows[1]);
        Assert.Equal(3, Regex.Matches(output, "^[0-9:.]+ <<< .*MiniRoundEnd.*$", RegexOptions.Multiline).Count);
        Assert.EndsWith("> MainScreenWindow > ShootingGameWindow > DuelSummaryWindow", Windows(shows[2]));
        Assert.Contains("text roundResultText: YOU WIN", shows[2]);
        Assert.Contains("text playerPrizeText: +100", shows[2]);
        // Back on the main screen, the win asks for a rating.
        Assert.Equal("windows: LoginWindow > MainScreenWindow > RateUsPopup", Windows(shows[3]));
    }

    [Fact]
    public void ARematchWithTheServersPlayerOpensThePowerplaySelection()
    {
        // The server's player wants a rematch as soon as the duel ends, so "yes" starts it; the
        // closed summary no longer hears the room's answers.
        string output = GameSession.Run(Tutorial + "click Arena 1; wait 1; click playButton; wait 35; click playAgainYesButton; wait 5; show", model: ShortModel(6));

        Assert.EndsWith("> MainScreenWindow > ShootingGameWindow > PowerPlaySelectionWindow", Windows(Shows(output)[0]));
        Assert.Matches("<<< .*RoomInfoResponse", output.Substring(output.IndexOf("click playAgainYesButton")));
    }

    [Fact]
    public void TwoPlayersDuelTheLoserIsOfferedToKeepCoinsAndTheWinnerRanksUp()
    {
        // Both start within a second, so they sit down in the same room; only the second player,
        // who logged in second, hits.
        string duel = Tutorial + "click Arena 1; wait 1; click playButton; wait 7; ";
        string[] outputs = Regex.Split(GameSession.Run(duel + "wait 33; show; click watchButton; wait 1; show",
            beside: duel + "hit; wait 30; show; click playAgainNoButton; wait 2; click laterButton; wait 1; click rankingButton; wait 2; show",
            model: ShortModel(6)), "^--- beside ---$", RegexOptions.Multiline);
        string[] loser = Shows(outputs[0]);
        string[] winner = Shows(outputs[1]);

        Assert.EndsWith("> DuelSummaryWindow > KeepCoinsPopup", Windows(loser[0]));
        Assert.Contains("text roundResultText: YOU LOSE", loser[0]);
        Assert.EndsWith("> DuelSummaryWindow > NoAdsPopup", Windows(loser[1]));
        Assert.Contains("text roundResultText: YOU WIN", winner[0]);
        Assert.Contains("text playerTrophiesText: 30", winner[0]);
        // The league tab's update tells the climb from second to first.
        Assert.Equal("windows: LoginWindow > MainScreenWindow > DivisionRankUpPopup", Windows(winner[1]));
    }

    [Fact]
    public void PlayerWhoLeftARunningDuelRejoinsItInTheFishingMatch()
    {
        // The tutorial and a duel in room 1 (it starts some 7 s after the play button), left while it
        // runs; the next start logs in to it.
        string output = GameSession.Run(Tutorial + "click Arena 1; wait 1; click playButton; wait 11", model: ShortModel(3), then: "wait 3; click; wait 2; show; wait 12; show");

        string second = output.Substring(output.LastIndexOf("<color=orange>LoginWindow<"));
        Assert.Contains("windows: LoginWindow > MainScreenWindow > GameHudWindow" + System.Environment.NewLine, second);
        Assert.Contains("<<< <color=#0B5800>MiniRoundStart", second);
        Assert.Contains("windows: LoginWindow > MainScreenWindow > GameHudWindow > DuelSummaryWindow", second);
    }

    /// <summary>
    /// A copy of the model whose mini rounds last the given seconds instead of 30, to keep a match
    /// short.
    /// </summary>
    static string ShortModel(int seconds)
    {
        string model = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mango-model-" + System.Guid.NewGuid().ToString("N") + ".json");
        System.IO.File.WriteAllText(model, System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "model.json"))
            .Replace("\"miniRoundTime\": 30", "\"miniRoundTime\": " + seconds));
        return model;
    }

    [Fact]
    public void BotsLogInGetCoinsAndPlayEachOtherInRoomTwo()
    {
        string output = GameSession.Run("wait 1; type hostInput 127.0.0.1; type portInput {port}; type strengthInput 0.5; type numBotsInput 2; click spawnBtn; wait 8; show", scene: "Bots");

        Assert.Contains("input numBotsInput: 2", output);
        Assert.Equal(2, Regex.Matches(output, ">>> .*DevCommand").Count);
        Assert.Contains("<<< <color=#0B5800>MiniRoundEnd", output);
        // The lists show the ranking's header and a row per bot, and the log.
        Assert.Contains("text line:   #  trophy plrId", output);
        Assert.Equal(2, Regex.Matches(output, "^text line: +[12] ", RegexOptions.Multiline).Count);
        Assert.Contains("text logText: ", output);
    }
}
