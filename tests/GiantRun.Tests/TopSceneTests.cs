/*
 * Drives the game through the Game harness and through a separately started example program, then
 * checks the text they print. Each call across the native bridge is printed as the Java prefix
 * followed by the method and its arguments, and each drawn control is printed as "image Name at
 * (x, y, w, h)". Taps are screen points, and most of them hit buttons on the top screen's row at y
 * 630. The tests expect a new Game to start with the sound off, since one tap on the switch always
 * leaves kSceneManager.GetSound() true.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// kSceneManager: the top screen, its services and the ad/analytics bridge.
public class TopSceneTests
{
    /// <summary>
    /// Assertions join this prefix to the expected call, so one changed character here breaks every
    /// bridge check.
    /// </summary>
    private const string Java = "java: com.syrovik.kadvmanager.kAdvController.";

    [Fact]
    public void BootShowsTheTopScreenThroughTheExample()
    {
        // Runs the built example as its own dotnet process with stdin and stdout redirected, so
        // commands can be scripted in and the printed output read back.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GiantRun.Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process example = Process.Start(start))
        {
            example.StandardInput.WriteLine("# the top screen");
            example.StandardInput.WriteLine("screen");
            // Closing stdin ends the input stream, which lets the example finish so that ReadToEnd
            // can return.
            example.StandardInput.Close();
            string output = example.StandardOutput.ReadToEnd();
            example.WaitForExit();

            // On boot, view index 0 is sent and the top ad is shown before the screen is listed.
            Assert.Contains(Java + "kAdvManager_SendViewWithIndex(currentActivity, 0)", output);
            Assert.Contains(Java + "kAdvManager_ShowAdvTop(currentActivity)", output);
            Assert.Contains("  image TopBackground at (0, 0, 1280, 768)", output);
            // The sound switch starts on its SoundOff image.
            Assert.Contains("  image SoundOff at (1160, 20, 100, 100)", output);
            Assert.Contains("  image MrdAstaWall at (1060, 580, 120, 100)", output);
        }
    }

    [Fact]
    public void SoundSwitchTurnsTheSoundOnAndOff()
    {
        Game game = new Game();

        // Point (1210, 70) lies inside the switch frame, which spans x 1160 to 1260 and y 20 to
        // 120, so two taps turn the sound on and then off again.
        game.Run("tap 1210 70");
        Assert.True(kSceneManager.GetSound());
        Assert.Contains("image SoundOn at (1160, 20, 100, 100)", game.Screen());

        game.Run("tap 1210 70");
        Assert.False(kSceneManager.GetSound());
        Assert.Contains("image SoundOff", game.Screen());
    }

    [Fact]
    public void HowToScreenOpensAndAnyTouchReturnsToTheTop()
    {
        Game game = new Game();

        // Point (140, 630) is the How-to button, and opening it sends event 6 and view index 1.
        string opened = game.Run("tap 140 630");
        Assert.Contains(Java + "kAdvManager_ShowAdvManual(currentActivity)", opened);
        Assert.Contains(Java + "kAdvManager_SendEventWithIndex(currentActivity, 0, 6)", opened);
        Assert.Contains(Java + "kAdvManager_SendViewWithIndex(currentActivity, 1)", opened);
        // An exact compare works because the manual screen holds only its full-size image, and
        // carriage returns are stripped so that Windows newlines still match.
        Assert.Equal("> screen\n  image ManualScene at (0, 0, 1280, 768)\n", game.Screen().Replace("\r", ""));

        // Point (900, 100) hits no button, and any touch on the manual screen goes back to the
        // top, which shows the top ad again.
        Assert.Contains(Java + "kAdvManager_ShowAdvTop(currentActivity)", game.Run("tap 900 100"));
        Assert.Contains("image TopBackground", game.Screen());
    }

    [Fact]
    public void EachTopServiceCallsThePluginAndSendsItsAnalytics()
    {
        Game game = new Game();
        // Each case gives the x of a button on the y 630 row, followed by the bridge calls that
        // the tap must print. The first, second and last cases assert only the show call.
        string[][] cases =
        {
            new[] { "980", "kAdvManager_ShowGameSelection(currentActivity)" },
            new[] { "1120", "kAdvManager_ShowMrdAstaWall(currentActivity)" },
            new[] { "420", "kAdvManager_ShowReview(currentActivity)", "kAdvManager_SendEventWithIndex(currentActivity, 0, 10)" },
            new[] { "560", "kAdvManager_ShowTwitter(currentActivity, Giant Run #GiantRun http://games.example/adlink/?t=GiantRun)", "kAdvManager_SendEventWithIndex(currentActivity, 0, 9)" },
            new[] { "280", "kAdvManager_ShowLeaderboard(currentActivity)", "kAdvManager_SendEventWithIndex(currentActivity, 0, 14)", "kAdvManager_SendViewWithIndex(currentActivity, 3)" },
            new[] { "700", "kAdvManager_ShowMiberixGame(currentActivity)", "kAdvManager_SendEventWithIndex(currentActivity, 0, 8)", "kAdvManager_SendViewWithIndex(currentActivity, 4)" },
            new[] { "840", "kAdvManager_ShowGamefeat(currentActivity)" }
        };
        foreach (string[] service in cases)
        {
            // All the taps go to the same Game, so each service must leave the top screen active
            // for the next tap to land on a button.
            string output = game.Run("tap " + service[0] + " 630");
            for (int i = 1; i < service.Length; i++) { Assert.Contains(Java + service[i], output); }
        }
        Assert.Contains("image TopBackground", game.Screen());
    }

    [Fact]
    public void BackKeyOnTheTopScreenShowsTheExitAd()
    {
        Game game = new Game();

        Assert.Contains(Java + "kAdvManager_ShowExitPostUp(currentActivity)", game.Run("key Escape"));
    }

    [Fact]
    public void BridgeStartsWithTheTrackingIdThenHidesAllBeforeEachScreensAds()
    {
        Game game = new Game();
        // Opens How-to, then returns to the top with a touch at (10, 10).
        game.Run("tap 140 630", "tap 10 10");

        // Output holds everything printed since the Game was created, unlike the return value of
        // Run.
        string output = game.Output.Replace("\r", "");
        // The start call carrying the tracking id and the ID-text call must be the very first two
        // lines.
        Assert.StartsWith(Java + "kAdvManagerStart(currentActivity, UA-00000000-1)\n" + Java + "kAdvManager_ShowAIDText(currentActivity)\n", output);
        // HideAll must come directly before each screen's ad call.
        Assert.Contains("kAdvManager_HideAll(currentActivity)\n" + Java + "kAdvManager_ShowAdvManual(currentActivity)", output);
        Assert.Contains("kAdvManager_HideAll(currentActivity)\n" + Java + "kAdvManager_ShowAdvTop(currentActivity)", output);
    }

    [Fact]
    public void EditorSendsNothingToTheJavaSide()
    {
        // In --editor mode nothing may print with the Java prefix, yet the sound switch still
        // works.
        Game game = new Game("--editor");

        string output = game.Run("tap 1210 70", "tap 280 630", "tap 140 630", "tap 10 10", "key Escape");

        Assert.DoesNotContain("java:", output);
        Assert.True(kSceneManager.GetSound());
    }

    [Fact]
    public void SetHeightScreenOnTheSceneManagerTurnsTouchesIntoGuiPoints()
    {
        Game game = new Game();
        // The height is sent by name to the scene manager object as a string, in the way a native
        // side would send it.
        GameObject.Find("kSceneManager").SendMessage("setHeightScreen", "868");

        // Screen y 238 is GUI y 630 on a view 868 high: the How-to button.
        Assert.Contains("kAdvManager_ShowAdvManual", game.Run("tap 140 530"));
    }

    [Fact]
    public void WithoutSetHeightScreenTouchesTurnIntoGuiPointsWithTheScreenHeight()
    {
        Game game = new Game("--editor");

        // The editor has no native side to send setHeightScreen: GUI y 630 is still the How-to button.
        Assert.Contains("image ManualScene", game.Run("tap 140 630", "screen"));
    }
}
