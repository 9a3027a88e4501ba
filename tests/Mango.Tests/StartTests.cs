using Xunit;

/// <summary>
/// The start's paths through MainScene, with the game server stand-in.
/// </summary>
[Collection("port8701")]
public class StartTests
{
    [Fact]
    public void DevelopmentBuildPicksTheLocalServerAndReachesTheMainScreen()
    {
        string output = GameSession.Run("wait 1; show; click localhost; wait 3; click; wait 2; show", dev: true);

        Assert.Contains("windows: LoginWindow > SelectServerWindow", output);
        Assert.Contains("toggle ftueEnabled: off", output);
        Assert.Matches("windows: LoginWindow > SelectServerWindow > LoginWindow > MainScreenWindow", output);
        Assert.Contains("text gold: 1000", output);
        Assert.Contains("text gems: 50", output);
    }

    [Fact]
    public void WithoutServerTheConnectionLostPopupShowsAndFramesGoOn()
    {
        // The client gives up after its retries (about 55 s), then logs in again on a new
        // connection.
        string output = GameSession.Run("wait 58; show", withServer: false);

        string last = output.Substring(output.LastIndexOf("windows:"));
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, ">>> .*LoginRequest").Count);
        Assert.StartsWith("windows: LoginWindow", last);
        Assert.Contains("text message: ", last);
    }
}
