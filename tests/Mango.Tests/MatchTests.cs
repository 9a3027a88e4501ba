using Xunit;

/// <summary>
/// The match jobs from the start, with the game server stand-in playing the server's part.
/// </summary>
[Collection("port8701")]
public class MatchTests
{
    [Fact]
    public void NewPlayersTutorialRunsToThePullPhase()
    {
        string output = GameSession.Run("wait 3; click; wait 8; show");

        Assert.Contains("windows: LoginWindow > MainScreenWindow > ShootingTutorialWindow", output);
        Assert.Contains("text text: Pull to aim", output);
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
