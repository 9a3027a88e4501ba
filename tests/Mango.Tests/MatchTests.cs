using Xunit;

/// <summary>
/// The match jobs from the start, with the game server stand-in playing the server's part.
/// </summary>
[Collection("port8701")]
public class MatchTests
{
    [Fact]
    public void DuelFromTheRoomsPlayButton()
    {
        string output = GameSession.Run("wait 1; click localhost; wait 3; click; wait 2; show; click playButton; wait 2; show; wait 6; show", dev: true);
        System.IO.File.WriteAllText("/tmp/j9/duel.log", output);
    }
}
