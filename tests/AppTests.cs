/*
 * Drives the app shell through the host: pausing and losing focus, the Escape and D keys, a scene
 * reload, the machine's language, and analytics requests counted by a loopback board. Every test
 * starts from the fresh launch in GameTest's constructor. Settle keeps running frames until a
 * named event reaches the board, and it bounds that wait by wall time rather than by game time.
 */
using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

public class AppTests : GameTest
{
    [Fact]
    public void PauseStopsTheRunResumeRestoresItsSpeedAndLosingFocusPauses()
    {
        SkipTutorial();
        Track("Platform");
        Host.Click("Play");
        Host.Wait(2f);
        Host.Click("Pause");
        // Z is read after the pause. If the player has not moved after a further second of frames,
        // the run is frozen.
        float z = Z;
        Host.Wait(1f);
        Assert.Equal(z, Z);
        Host.Click("Resume");
        // Resume gives back the level's own speed, not a plain 1.
        Assert.Equal(LevelManager.instance.timeScale, Time.timeScale);
        Assert.False(PauseManager.instance.pauseScreen.activeSelf);
        // The run has just been resumed, yet losing focus is expected to open the pause screen and
        // stop time again.
        EngineHost.Focus(false);
        Assert.True(PauseManager.instance.pauseScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EscapeClicksTheFirstOpenBackButtonOrQuitsAndDResetsTheSave()
    {
        Host.Click("Shop");
        Host.Click("FreeCoins");
        // The FreeCoins ad leaves the info popup open. Escape closes that popup first and leaves
        // the shop standing. The next Escape closes the shop, and an Escape with nothing open
        // quits.
        Host.Key("Escape");
        Assert.False(PopupManager.instance.infoPopup.activeSelf);
        Assert.True(Find("ShopPanel").activeSelf);
        Host.Key("Escape");
        Assert.False(Find("ShopPanel").activeSelf);
        Assert.False(EngineHost.quit);
        // D removes the "system" preference, the key LaunchTests reads the encrypted save from.
        Host.Key("D");
        Assert.False(PlayerPrefs.HasKey("system"));
        Host.Key("Escape");
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void ReloadFadesAndLoadsTheSceneAgainWithOneOfEachPersistentManager()
    {
        GameObject menu = UIManager.instance.menu;
        Host.Click("Reload");
        Host.Wait(0.2f);
        // 0.2 s after the click the fade is showing, and by 1.2 s the scene has been built again.
        Assert.True(Find("Fade").activeSelf);
        Host.Wait(1f);
        // The old menu compares equal to null, as a destroyed Unity object does.
        // UIManager.instance now points at a new, active menu.
        Assert.True(menu == null);
        Assert.True(UIManager.instance.menu.activeSelf);
        foreach (string name in new[] { "SaveManager", "AudioManager", "AdManager", "Analytics", "Purchaser" })
        {
            // FindObjectsOfType(true) includes inactive objects. Exactly one match per name means
            // the reload kept each persistent manager without adding a copy.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(true), t => t.gameObject.name == name);
        }
        Host.Click("Shop");
        // The shop still shows the pack's coins after the reload.
        Assert.Equal("1000", Find("Pack1Coins").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void TextsFollowTheLanguageOfTheMachine()
    {
        // LANG is saved so the finally block can restore it for later tests.
        string lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
        try
        {
            Launch();
            // Launch does not clear static string fields, so this Korean text shows that the game
            // assigns them again on launch.
            Assert.Equal("출발", LocalizationManager.start);
            Assert.Equal("LogoKorean", LocalizationManager.instance.logoImg.sprite.name);
            Host.Click("Unlock");
            Host.Click("Next");
            Host.Click("Unlock");
            // The fresh save holds no coins, so trying to unlock the browsed vehicle shows the
            // not-enough-coins message in Korean.
            Assert.Equal("코인이 부족합니다, 상점에서 구매하세요", PopupManager.instance.coinsText.text);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
        // This relaunch runs after LANG is restored. Getting "START" back proves the language is
        // read on each launch.
        Launch();
        Assert.Equal("START", LocalizationManager.start);
    }

    [Fact]
    public void AnalyticsCountsAppStartsAndEventsOnTheBoard()
    {
        Board board = new Board(0);
        Uri sink = proxy.Address;
        // The shared proxy is HttpClient's default, so changing its address sends every game
        // request to this test's board. The finally block points it back at the shared board.
        proxy.Address = new Uri("http://127.0.0.1:" + board.Port);
        try
        {
            // The constructor's launch was counted on the shared board. Clearing the save restarts
            // the launch count, so the next launch reports AppStartedAndroid1 again, here.
            PlayerPrefs.DeleteAll();
            Launch();
            Settle(board, "AppStartedAndroid1");
            Launch();
            Settle(board, "AppStartedAndroid2");
            // 500 coins is exactly the price MenuTests shows for the next vehicle, so the unlock
            // succeeds and is reported.
            State.coins = 500;
            Host.Click("Next");
            Host.Click("Unlock");
            Settle(board, "UnlockChar");
            // Launches three and four are not in the expected key set below, so only starts 1, 2
            // and 5 are expected on the board.
            Launch();
            Launch();
            Launch();
            Settle(board, "AppStartedAndroid5");
            SkipTutorial();
            Track("Platform", "Low");
            Host.Click("Play");
            Die();
            Host.Wait(2.5f);
            Host.Click("NoThanks");
            Host.Click("Share");
            Settle(board, "Share");
            // The keys are sorted so that the comparison does not depend on the order requests
            // arrived in. The next assertion requires each event exactly once.
            Assert.Equal(new[] { "AppStartedAndroid1", "AppStartedAndroid2", "AppStartedAndroid5", "Share", "UnlockChar" }, board.counts.Keys.OrderBy(k => k));
            Assert.All(board.counts.Values, count => Assert.Equal(1, count));
        }
        finally
        {
            proxy.Address = sink;
        }
    }

    /// <summary>
    /// Runs frames until the board holds the name, for at most ten seconds on the wall clock.
    /// </summary>
    static void Settle(Board board, string name)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!board.counts.ContainsKey(name) && watch.Elapsed.TotalSeconds < 10)
        {
            Host.Wait(Host.FrameTime);
        }
        // The loop also ends on timeout, and this assertion is what fails the test in that case.
        Assert.True(board.counts.ContainsKey(name));
    }
}
