/*
 * Builds a main scene from placeholder objects, then pushes and pops windows on the WindowManager
 * singleton and checks which windows and the shared Blend are visible. The constructor builds the
 * scene for each test. Dispose disposes the manager and the Model, LeaguesManager and Player
 * singletons, then resets the engine for the next test in the "engine" collection.
 */
using System;
using System.IO;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using Xunit;

/// <summary>
/// The window stack through the real WindowManager and windows, on a main scene of placeholders:
/// the global manager, the canvas and the cross-promotion controller.
/// </summary>
[Collection("engine")]
public class WindowStackTests : IDisposable
{
    private readonly WindowManager windows;
    private readonly Blend blend;

    public WindowStackTests()
    {
        Engine.Reset();
        Engine.CreatePlaceholder("GlobalManager").AddComponent<GlobalManager>();
        Engine.CreatePlaceholder("FacebookManager").AddComponent<FacebookManager>();
        GameObject canvas = Engine.CreatePlaceholder("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<MainCanvas>();
        Engine.CreatePlaceholder("CrosspromoController").AddComponent<QuaroVio.Crosspromo.CrosspromoController>();
        windows = Singleton<WindowManager>.Get;
        // As LoginWindow does once the model is loaded.
        blend = new Blend();
        // The test keeps this Blend instance so it can read its Visible flag directly.
        windows.Init(blend);
    }

    public void Dispose()
    {
        windows.Dispose();
        Singleton<Model>.Get.Dispose();
        Singleton<LeaguesManager>.Get.Dispose();
        Singleton<Player>.Get.Dispose();
        Engine.Reset();
    }

    [Fact]
    public void PopupsHideNothingAndPoppingThemBringsBackTheBlend()
    {
        LoginWindow login = windows.Push<LoginWindow>();
        SettingsWindow settings = windows.Push<SettingsWindow>();
        // With a popup over LoginWindow the blend is on.
        Assert.True(blend.Visible);
        windows.Push<ChoiceWindow>();

        windows.Pop();

        Assert.True(login.Visible && settings.Visible && blend.Visible);

        // Popping SettingsWindow leaves only LoginWindow, so the blend turns off.
        windows.Pop();

        Assert.True(login.Visible);
        Assert.False(blend.Visible);
    }

    [Fact]
    public void AFullScreenWindowHidesTheWindowsUnderItUntilPopped()
    {
        LoginWindow login = windows.Push<LoginWindow>();
        SettingsWindow settings = windows.Push<SettingsWindow>();
        windows.Push<MatchmakingWindow>();

        // MatchmakingWindow is full-screen, so both windows under it are hidden.
        Assert.False(login.Visible || settings.Visible);

        // A dimmed popup over the full-screen window closes: the popup hidden under it keeps its
        // blend off.
        windows.Push<ChoiceWindow>();
        windows.Pop();

        Assert.False(blend.Visible);

        windows.Pop();

        Assert.True(login.Visible && settings.Visible);
    }

    [Fact]
    public void AWindowPushedFromOnFinishStaysOnTop()
    {
        Model.ParseJson(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.json")));
        // The manager's league is 2, while the season end below reports league 1 with Promotion
        // set.
        Singleton<LeaguesManager>.Get.leagueId = 2;
        windows.Push<LoginWindow>();
        PromotionPopup promotion = windows.Push<PromotionPopup>();
        promotion.Start(new LeagueUpdate.Types.SeasonEnd { LeagueId = 1, Promotion = true });

        promotion.connector.continueButton.onClick.Invoke();
        // The frame runs after the click, before the stack is read.
        Engine.RunFrame();

        Assert.IsType<DivisionResultsPopup>(windows.Peek());
        // The promotion popup is gone from the stack, not just covered.
        Assert.Null(windows.GetWindow<PromotionPopup>());
    }
}
