using System;
using System.IO;
using System.Threading;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using Xunit;

/// <summary>
/// The Player singleton kept up to date by the PlayerMessages the game server stand-in pushes.
/// </summary>
[Collection("engine")]
public class PlayerTests : IDisposable
{
    private readonly GameServer.Server server;
    private readonly ConnectionHandler connection = Singleton<ConnectionHandler>.Get;

    public PlayerTests()
    {
        // Player keeps the name in PlayerPrefs.
        Engine.persistentDataPath = Path.Combine(Path.GetTempPath(), "mango-tests");
        server = new GameServer.Server(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.json"));
        server.Start();
    }

    public void Dispose()
    {
        connection.Dispose();
        Singleton<Player>.Get.Dispose();
        ConnectionHandler.ClearAsyncCallbacks();
        server.Stop();
    }

    private void Pump(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            connection.Update();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void APushedPlayerMessageChangesTheCoinsAndRaisesOnChange()
    {
        connection.Init(new ConnectionConfig("127.0.0.1", (ushort)server.Port, false, "/bottle/8702"),
            (prevState, state) => { }, null, null);
        Player player = Singleton<Player>.Get;
        // As LoginWindow does with the login's player.
        connection.SendRequest<LoginResponse>(new LoginRequest { Id = "", GameId = "default" }, r => player.Init(r.Player));
        Pump(() => player.playerID != 0);
        int coins = player.softCurrency, gems = player.hardCurrency, changes = 0;
        player.OnChange += p => changes++;

        // As CurrencyBuyWindow buys the first coin pack (500 coins for 10 gems in model.json);
        // the server answers only with pushes.
        connection.SendNotification(new BuySCPackMessage { ScPackId = 1 });
        Pump(() => player.softCurrency != coins);

        Assert.Equal(coins + 500, player.softCurrency);
        Assert.Equal(gems - 10, player.hardCurrency);
        Assert.True(changes > 0);
    }
}
