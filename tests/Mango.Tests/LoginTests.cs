using System;
using System.IO;
using System.Threading;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Xunit;

/// <summary>
/// Logs in to the game server stand-in through the game's own ConnectionHandler, as LoginWindow
/// does.
/// </summary>
[Collection("engine")]
public class LoginTests : IDisposable
{
    private readonly GameServer.Server server;

    public LoginTests()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // Port 0: the system picks a free loopback port.
        server = new GameServer.Server(0, Path.Combine(dir, "model.json"));
        server.Start();
    }

    public void Dispose()
    {
        server.Stop();
    }

    private LoginResponse Login(string authId)
    {
        MessageCodeMap.Init(PvpMessagesReflection.Descriptor);
        ConnectionHandler connection = new ConnectionHandler();
        connection.Init(new ConnectionConfig("127.0.0.1", (ushort)server.Port, false, "/bottle/8702"),
            (prevState, state) => { }, null, null);
        LoginResponse response = null;
        connection.SendRequest<LoginResponse>(new LoginRequest { Id = authId, GameId = "default" }, r => response = r);
        // Polls Update every 10 ms, at most 1000 times (about 10 s plus the time each Update
        // takes), and stops as soon as the callback has set response; on a timeout response stays
        // null, so the NotNull check below fails the test.
        for (int i = 0; i < 1000 && response == null; i++)
        {
            connection.Update();
            Thread.Sleep(10);
        }
        // The connection is disposed before the assert, so it is closed even when no answer came.
        connection.Dispose();
        Assert.NotNull(response);
        return response;
    }

    [Fact]
    public void LoginAgainWithTheAuthIdGivesTheSamePlayer()
    {
        // An empty id must register a new player, which comes with a non-empty auth id and name
        // and some gold.
        LoginResponse first = Login("");
        Assert.True(first.Registration);
        Assert.NotEqual("", first.Player.AuthId);
        Assert.NotEqual("", first.Player.Name);
        Assert.True(first.Player.Gold > 0);

        // The auth id from the first login must find the same player, with Registration false.
        LoginResponse again = Login(first.Player.AuthId);

        Assert.False(again.Registration);
        Assert.Equal(first.Player.Id, again.Player.Id);
        Assert.Equal(first.Player.AuthId, again.Player.AuthId);
    }

    [Fact]
    public void EmptyIdGivesANewPlayer()
    {
        LoginResponse first = Login("");

        LoginResponse second = Login("");

        Assert.NotEqual(first.Player.Id, second.Player.Id);
        Assert.NotEqual(first.Player.AuthId, second.Player.AuthId);
    }
}
