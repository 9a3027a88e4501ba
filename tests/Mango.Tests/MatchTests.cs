using System.Linq;
using Xunit;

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

    [Fact]
    public void DuelPlaysItsMiniRoundsAgainstTheServersPlayerToTheSummaryAndTheMainScreen()
    {
        // A new player's tutorial first (see the test above), then a duel in room 1.
        string output = GameSession.Run("wait 3; click; wait 8; hit; wait 5; click battleButton; wait 2; click continueButton; wait 2; click closeButton; wait 1; "
            + "click Arena 1; wait 1; click playButton; wait 8; show; wait 16; show; click playAgainNoButton; wait 2; show", model: ShortModel());

        Assert.Contains("> MainScreenWindow > ShootingGameWindow" + System.Environment.NewLine, output);
        // The debug panel's log repeats lines in each show: each message counts once.
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(output, "^[0-9:.]+ <<< .*MiniRoundEnd.*$", System.Text.RegularExpressions.RegexOptions.Multiline)
            .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).Distinct().Count());
        Assert.Contains("> MainScreenWindow > ShootingGameWindow > DuelSummaryWindow", output);
        Assert.Contains("text roundResultText: DRAW", output);
        Assert.EndsWith("> MainScreenWindow", output.Substring(output.LastIndexOf("windows:")).Split('\n')[0].TrimEnd());
    }

    [Fact]
    public void PlayerWhoLeftARunningDuelRejoinsItInTheFishingMatch()
    {
        // The tutorial and a duel in room 1, left while it runs; the next start logs in to it.
        string output = GameSession.Run("wait 3; click; wait 8; hit; wait 5; click battleButton; wait 2; click continueButton; wait 2; click closeButton; wait 1; "
            + "click Arena 1; wait 1; click playButton; wait 8", model: ShortModel(), then: "wait 3; click; wait 2; show; wait 12; show");

        string second = output.Substring(output.LastIndexOf("<color=orange>LoginWindow<"));
        Assert.Contains("windows: LoginWindow > MainScreenWindow > GameHudWindow" + System.Environment.NewLine, second);
        Assert.Contains("<<< <color=#0B5800>MiniRoundStart", second);
        Assert.Contains("windows: LoginWindow > MainScreenWindow > GameHudWindow > DuelSummaryWindow", second);
    }

    /// <summary>
    /// A copy of the model whose mini rounds last 3 s instead of 30 s, to keep a match short.
    /// </summary>
    static string ShortModel()
    {
        string model = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mango-model-" + System.Guid.NewGuid().ToString("N") + ".json");
        System.IO.File.WriteAllText(model, System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "model.json"))
            .Replace("\"miniRoundTime\": 30", "\"miniRoundTime\": 3"));
        return model;
    }

    [Fact]
    public void BotsLogInGetCoinsAndPlayEachOtherInRoomTwo()
    {
        string output = GameSession.Run("wait 1; type hostInput 127.0.0.1; type portInput {port}; type strengthInput 0.5; type numBotsInput 2; click spawnBtn; wait 8; show", scene: "Bots");

        Assert.Contains("input numBotsInput: 2", output);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, ">>> .*DevCommand").Count);
        Assert.Contains("<<< <color=#0B5800>MiniRoundEnd", output);
    }
}
