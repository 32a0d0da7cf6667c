/*
 * These end-to-end tests each build a fresh Game and drive it with the same command lines example/
 * accepts. They check the printed lines (side calls, audio, logs), the screen listing and private
 * fields read by reflection. Taps are GUI points on the stub's 1280 by 768 screen, so each button
 * is hit at one fixed point. With seed 1 the runner is caught by the giant, and with seed 4 it
 * falls into a hole. Some tests set gems in PlayerPrefs or call kSceneManager scene changes
 * directly to reach a state without playing up to it.
 */
using GiantRun;
using UnityEngine;
using Xunit;

// A run in GameScene, its game over, pause, continue and result.
public class RunTests
{
    /// <summary>
    /// This is the prefix of every line printed for a call to the native side. Each assertion
    /// appends the method and its arguments.
    /// </summary>
    private const string Java = "java: com.syrovik.kadvmanager.kAdvController.";

    [Fact]
    public void PlayLoadsGameSceneWithItsHudHintsAnalyticsAndAds()
    {
        Game game = new Game();

        // The Play button is at GUI (640, 440). The 12 frames of "wait 0.2" cover the GameScene
        // load, which the engine runs at the end of a frame.
        string output = game.Run("tap 640 440", "wait 0.2");

        Assert.Contains(Java + "kAdvManager_ShowAdvPlay(currentActivity)", output);
        Assert.Contains("handheld: activity indicator on", output);
        Assert.Contains("handheld: activity indicator off", output);
        Assert.Contains(Java + "kAdvManager_SendEventWithIndex(currentActivity, 0, 4)", output);
        Assert.Contains(Java + "kAdvManager_SendViewWithIndex(currentActivity, 5)", output);
        string screen = game.Screen();
        // PrintScreen writes draws in order with a two-space indent, so this checks that the pause
        // button, distance label and gem icon are drawn one after another.
        Assert.Contains("image Pause at (1180, 20, 80, 80)\n  label \"0m\" at (40, 20, 400, 80)\n  image Gem", screen);
        Assert.Contains("label \"0x\"", screen);
        Assert.DoesNotContain("PauseBackground", screen);
        Assert.Contains("image Button_jmp at (80, 610, 150, 150)\n  image Button_dash at (1050, 610, 150, 150)\n  image H2", screen);
        Assert.Contains("label \"ジャンプ！\"", screen);
        // Positions print with one decimal. z 1.5 is the runner's start, which later tests compare
        // against.
        Assert.Contains("StickMan (0.0, 0.6, 1.5) playing StickMan_Run", screen);
        Assert.Contains("GiantModel (0.0, 0.6, -0.5) playing Giant_Run", screen);
    }

    [Fact]
    public void RunGoesOverTheBridgeWithObstaclesThatPushTheRunnerBack()
    {
        Game game = new Game("--seed", "1");
        // StartRun(false) skips the sound toggle. Its last tap at (640, 300) starts the run, after
        // which the jump hint is gone.
        game.StartRun(false);
        Assert.DoesNotContain("ジャンプ", game.Screen());

        game.Run("wait 1");
        string running = game.Screen();
        Assert.Contains("label \"1m\"", running);
        Assert.Contains("Main Camera (1.1, 1.5, -1.0)", running);
        // B and BB together count the bridge pieces present after one second.
        Assert.Equal(6, GameObjectsNamed("B") + GameObjectsNamed("BB"));

        game.Run("wait 8");
        // "\n  O (" matches an object named exactly O at the start of a listing line.
        Assert.Contains("\n  O (", game.Screen());
        // Below 1 means the runner has been pushed back from its starting z of 1.5.
        Assert.True(Game.Find<PlayerController>().getZPosition() < 1f);
    }

    private static int GameObjectsNamed(string name)
    {
        int count = 0;
        foreach (GameObject obj in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (obj.name == name) { count++; }
        }
        return count;
    }

    [Fact]
    public void SpeedUpComesOnceAtTheNextDistance()
    {
        Game game = new Game();
        game.StartRun(false);
        GameController gameController = Game.Find<GameController>();
        PathController path = Game.Find<PathController>();

        gameController.SetData(1f, 9.99f, 10f);
        string output = game.Run("wait 0.05");

        // Single, not Contains: the three frames must print "Speed Up" only once.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "Speed Up"));
        Assert.Equal(1.1f, path.velocity, 4);
        Assert.Equal(13f, (float)Game.Field(gameController, "_nextDistance"), 4);
        Assert.Equal(3.5f, (float)Game.Field(path, "_dObstacle"));
    }

    [Fact]
    public void JumpThenDoubleJumpAndNoThirdUntilLanding()
    {
        Game game = new Game();
        game.StartRun(true);
        PlayerController player = Game.Find<PlayerController>();

        // (140, 680) falls in the Jump button drawn at (80, 610, 150, 150), which spans x 80–230
        // and y 610–760.
        Assert.Contains("audio: play jump", game.Run("tap 140 680"));
        Assert.Equal(PlayerState.Jump, player.state);
        float first = player.getRigidbody().velocity.y;
        game.Run("tap 140 680");
        Assert.Equal(PlayerState.Jump2, player.state);
        float second = player.getRigidbody().velocity.y;
        // The second jump must raise the upward speed above the first one's.
        Assert.True(second > first);
        game.Run("tap 140 680");
        // A third tap in the air adds nothing, so the speed has dropped by the time it is read.
        Assert.True(player.getRigidbody().velocity.y < second);

        // 90 frames are enough to land and go back to Run.
        game.Run("wait 1.5");
        Assert.Equal(PlayerState.Run, player.state);
        Assert.Contains("StickMan (0.0, 0.6, 1.5) playing StickMan_Run", game.Screen());
    }

    [Fact]
    public void DashIsCappedAtTheMaximumAndEndsAfterTheBoostTime()
    {
        Game game = new Game();
        game.StartRun(false);
        PlayerController player = Game.Find<PlayerController>();

        // (1120, 680) falls in the Dash button at (1050, 610, 150, 150).
        game.Run("tap 1120 680");
        Assert.Equal(0.1f, player.velocity, 4);
        for (int i = 0; i < 20; i++) { game.Run("tap 1120 680"); }
        // Twenty-one taps at 0.1 each, as the first one gave, would reach 2.1, so 1.5 is the cap.
        Assert.Equal(1.5f, player.velocity);

        // 66 frames outlast the boost, after which dash speed is 0 again.
        game.Run("wait 1.1");
        Assert.Equal(0f, player.velocity);
    }

    [Fact]
    public void DiamondAddsAGemShownOnTheHudWithItsSound()
    {
        Game game = new Game();
        game.StartRun(true);

        // Placed just ahead of the runner's z of 1.5. It is collected within 30 frames and then
        // sent behind, below z −3.
        GameObject.Find("Diamond").transform.position = new Vector3(0, 0.75f, 1.8f);
        string output = game.Run("wait 0.5");

        Assert.Contains("audio: play get_point", output);
        Assert.Equal(1, kCommon.getGem());
        Assert.Contains("label \"1x\"", game.Screen());
        Assert.True(GameObject.Find("Diamond").transform.position.z < -3f);
    }

    [Fact]
    public void CaughtByTheGiantEndsTheRunAndShowsTheResultThreeSecondsLater()
    {
        Game game = new Game("--seed", "1");
        game.StartRun(true);

        // 600 frames of running on seed 1 end with the giant catching the runner.
        string caught = game.Run("wait 10");
        Assert.Contains("audio: play Haaa", caught);
        Assert.Contains("audio: play monster", caught);
        Assert.Contains("audio: play battle12 (loop)", caught);
        string screen = game.Screen();
        Assert.Contains("StickMan_Beatup", screen);
        Assert.Contains("playing Giant_Beat", screen);
        // The image is centered: 400+240 = 640 and 264+120 = 384, half the screen. "rotated" means
        // the draw had a non-zero angle.
        Assert.Contains("image GameOver at (400, 264, 480, 240) rotated", screen);
        object camera = Game.Field(Game.Find<GameController>(), "_camera");
        Assert.Equal(CameraState.Shake, Game.Field(camera, "_state"));
        // The best score is the distance reached when caught.
        Assert.Equal(9, kCommon.getBestScore());

        // Three more seconds bring the result: the battle music stops and the result ad is
        // requested.
        string ended = game.Run("wait 3");
        Assert.Contains("audio: stop battle12", ended);
        Assert.Contains(Java + "kAdvManager_ShowAdvResult(currentActivity)", ended);
    }

    [Fact]
    public void FallingIntoAHoleEndsTheRun()
    {
        Game game = new Game("--seed", "4");
        game.StartRun(true);

        string output = game.Run("wait 8");

        // Carriage returns are removed so the check also holds where lines end with "\r\n".
        Assert.Contains("log: fall\n", output.Replace("\r", ""));
        Assert.Contains("audio: play fall", output);
        // A running height is 0.6, so a y below 0.05 shows the runner fell.
        Assert.True(Game.Find<PlayerController>().getRigidbody().transform.position.y < 0.05f);
        Assert.Contains(Java + "kAdvManager_SendScore(currentActivity, 6)", game.Run("wait 3"));
        Assert.Equal(6, kCommon.getBestScore());
    }

    [Fact]
    public void GameOverGoesToTheContinueScreenOnlyWithGems()
    {
        Game game = new Game();

        // No gems: the call goes straight to the result, where 42.5 is shown as 42m.
        kSceneManager.ChangeContinueScene(1.2f, 42.5f, 50f);
        Assert.Contains("label \"42m\"", game.Run("wait 0.1", "screen"));
        Assert.Equal(0, PlayerPrefs.GetInt("kIsContinue"));

        kCommon.addGem(1);
        kSceneManager.ChangeContinueScene(1.2f, 42.5f, 50f);
        Assert.Contains("image ContinueRetry", game.Run("wait 0.1", "screen"));
        // With one gem the continue screen opens and the distance is kept for the continued run.
        Assert.Equal(1, PlayerPrefs.GetInt("kIsContinue"));
        Assert.Equal(42.5f, PlayerPrefs.GetFloat("kDistance"));
    }

    [Fact]
    public void PauseStopsTimeUntilResume()
    {
        Game game = new Game();
        game.StartRun(false);

        // (1220, 60) is the centre of the pause button at (1180, 20, 80, 80), and pausing sets
        // timeScale to 0.
        game.Run("wait 1", "tap 1220 60");
        Assert.Equal(0f, Time.timeScale);
        // 120 frames pass, but deltaTime is 0, so the distance stays at 1m.
        string paused = game.Run("wait 2", "screen");
        Assert.Contains("label \"1m\"", paused);
        // The panel is centered: 340+300 = 640 and 134+250 = 384.
        Assert.Contains("image PauseBackground at (340, 134, 600, 500)", paused);

        // Resume, then one more second of running moves the label to 2m.
        game.Run("tap 640 240", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        string resumed = game.Screen();
        Assert.Contains("label \"2m\"", resumed);
        Assert.DoesNotContain("PauseBackground", resumed);
    }

    [Fact]
    public void PausePanelShowsTheHowToAndGoesBackToTheTop()
    {
        Game game = new Game();
        game.StartRun(false);
        game.Run("tap 1220 60");

        // (640, 380) opens the how-to image, and a tap anywhere, here (10, 10), closes it back to
        // the panel.
        game.Run("tap 640 380");
        Assert.Contains("image ManualScene at (0, 0, 1280, 768)", game.Screen());
        game.Run("tap 10 10");
        Assert.Contains("image PauseBackground", game.Screen());

        // (640, 520) leaves the run for the top: time runs again and the GameController is gone.
        Assert.Contains(Java + "kAdvManager_ShowAdvTop(currentActivity)", game.Run("tap 640 520", "wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("GameController"));
        Assert.Contains("image TopBackground", game.Screen());
    }

    [Fact]
    public void ContinueSpendsAGemCountsDownAndResumesTheRun()
    {
        Game game = new Game("--seed", "1");
        PlayerPrefs.SetInt("kGem", 2);
        game.StartRun(false);

        // After 13 seconds the run on seed 1 has ended and the continue screen shows the 2 gems.
        game.Run("wait 13");
        Assert.Contains("label \"2\"", game.Screen());
        // (480, 450) is Continue. It costs one gem and restores the distance and the running
        // runner.
        game.Run("tap 480 450", "wait 0.1");
        Assert.Equal(1, kCommon.getGem());
        string countdown = game.Screen();
        Assert.Contains("image 1 at", countdown);
        Assert.Contains("label \"9m\"", countdown);
        Assert.Contains("label \"1x\"", countdown);
        Assert.Contains("StickMan (0.0, 0.6, 1.5) playing StickMan_Run", countdown);

        // After 2 more seconds the countdown draws image 3. One second later the state is Play,
        // and a further second adds 1m to the kept 9m.
        Assert.Contains("image 3 at", game.Run("wait 2", "screen"));
        game.Run("wait 1");
        Assert.Equal(GameState.Play, Game.Field(Game.Find<GameController>(), "_state"));
        Assert.Contains("label \"10m\"", game.Run("wait 1", "screen"));
    }

    [Fact]
    public void ContinueAfterAFallIntoAHoleRunsOnTheFloorAgain()
    {
        Game game = new Game("--seed", "4");
        PlayerPrefs.SetInt("kGem", 1);
        game.StartRun(false);
        // Seed 4 has fallen by 10 seconds, and the tap continues from the hole.
        game.Run("wait 10", "tap 480 450");

        game.Run("wait 4");

        Assert.Equal(GameState.Play, Game.Field(Game.Find<GameController>(), "_state"));
        // Back on the floor at running height 0.6, a little ahead of the start at z 1.9.
        Assert.Contains("StickMan (0.0, 0.6, 1.9)", game.Screen());
    }

    [Fact]
    public void SkipShowsTheResultWithTheDistance()
    {
        Game game = new Game("--seed", "1");
        PlayerPrefs.SetInt("kGem", 1);
        game.StartRun(false);
        game.Run("wait 13");

        // (800, 450) is Skip. It sends the score of 9 at once and keeps the gem.
        string output = game.Run("tap 800 450");

        Assert.Contains(Java + "kAdvManager_SendScore(currentActivity, 9)", output);
        Assert.Contains("label \"9m\"", game.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("kIsContinue"));
        Assert.Equal(1, kCommon.getGem());
    }

    [Fact]
    public void UnfinishedContinueDataIsPickedUpByTheNextRun()
    {
        Game game = new Game("--seed", "1");
        PlayerPrefs.SetInt("kGem", 1);
        game.StartRun(false);
        game.Run("wait 13", "tap 480 450", "wait 4");

        // The continued run is left from the pause panel; the next run starts where the last one ended.
        game.Run("tap 1220 60", "tap 640 520");
        game.StartRun(false);

        Assert.Contains("label \"9m\"", game.Screen());
        // The next run has used up the stored continue data and cleared its flag.
        Assert.Equal(0, PlayerPrefs.GetInt("kIsContinue"));
    }

    [Fact]
    public void ResultShowsScoreBestAndRankAndOffersItsServices()
    {
        Game game = new Game("--seed", "1");
        game.StartRun(false);

        string ended = game.Run("wait 13");
        Assert.Contains(Java + "kAdvManager_SendScore(currentActivity, 9)", ended);
        string screen = game.Screen();
        Assert.Contains("label \"9m\"", screen);
        Assert.Contains("label \"Best: 9m\"", screen);
        // 9 is below 100, so it gets Rank1 (see the brackets further down).
        Assert.Contains("image Rank1", screen);

        // The result's service buttons sit in a row at y 630, from x 280 to 920.
        Assert.Contains(Java + "kAdvManager_ShowTwitter(currentActivity, Giant Run I ran 9m away from the giant! #GiantRun", game.Run("tap 280 630"));
        Assert.Contains(Java + "kAdvManager_ShowLine(currentActivity, Giant Run I ran 9m away", game.Run("tap 420 630"));
        Assert.Contains(Java + "kAdvManager_ShowGamefeat(currentActivity)", game.Run("tap 560 630"));
        Assert.Contains(Java + "kAdvManager_SendEventWithIndex(currentActivity, 6, 8)", game.Run("tap 700 630"));
        Assert.Contains(Java + "kAdvManager_ShowGameSelection(currentActivity)", game.Run("tap 920 630"));
        // (480, 490) is Retry. It reloads the game, so a GameController exists again.
        Assert.Contains(Java + "kAdvManager_SendEventWithIndex(currentActivity, 6, 11)", game.Run("tap 480 490", "wait 0.2"));
        Assert.NotNull(GameObject.Find("GameController"));
    }

    [Fact]
    public void ResultTopButtonAndBackKeyReturnToTheTop()
    {
        Game game = new Game();
        kSceneManager.ChangeResultScene(5);
        // (800, 490) is the Top button on the result.
        Assert.Contains(Java + "kAdvManager_SendEventWithIndex(currentActivity, 6, 12)", game.Run("tap 800 490"));
        Assert.Contains("image TopBackground", game.Screen());

        kSceneManager.ChangeResultScene(5);
        // Unlike F and Space, Escape acts on a phone too. The key command steps two frames.
        Assert.Contains(Java + "kAdvManager_ShowAdvTop(currentActivity)", game.Run("key Escape"));
        Assert.Contains("image TopBackground", game.Screen());
    }

    [Fact]
    public void RankImageFollowsTheScoreBrackets()
    {
        Game game = new Game();
        // 99 gives Rank1, 100 Rank2, 299 Rank3, 399 Rank4 and 400 Rank5.
        int[] scores = { 99, 100, 299, 399, 400 };
        for (int i = 0; i < scores.Length; i++)
        {
            kSceneManager.ChangeResultScene(scores[i]);
            // The trailing space stops "Rank1" from matching a longer name. "wait 0.02" is one
            // frame, enough for the result to draw.
            Assert.Contains("image Rank" + (i + 1) + " ", game.Run("wait 0.02", "screen"));
        }
    }

    [Fact]
    public void SoundOffRunPlaysNothing()
    {
        Game game = new Game("--seed", "1");

        // Without the sound tap, neither the run nor its jump nor its ending prints any audio
        // line.
        string output = game.StartRun(false) + game.Run("tap 140 680", "wait 14");

        Assert.DoesNotContain("audio:", output);
    }

    [Fact]
    public void SoundOnRunPlaysItsMusic()
    {
        Game game = new Game();

        Assert.Contains("audio: play BGM (loop)", game.StartRun(true));
    }

    [Fact]
    public void SetHeightScreenOnTheGameControllerTurnsTouchesIntoGuiPoints()
    {
        Game game = new Game();
        game.StartRun(false);
        // Sent to the GameController here, with a height 100 above the stub's 768. Frame turns GUI
        // y 580 into screen y 188 (768 − 580).
        GameObject.Find("GameController").SendMessage("setHeightScreen", "868");

        // Screen y 188 is GUI y 680 on a view 868 high: the Jump button.
        game.Run("tap 140 580");

        Assert.Equal(PlayerState.Jump, Game.Find<PlayerController>().state);
    }

    [Fact]
    public void EditorKeysDashAndJump()
    {
        // As the editor there are no touches, so F and Space are the only way to dash and jump.
        Game game = new Game("--editor");
        game.StartRun(false);
        PlayerController player = Game.Find<PlayerController>();

        game.Run("key F");
        Assert.Equal(0.1f, player.velocity, 4);
        game.Run("key Space");
        Assert.Equal(PlayerState.Jump, player.state);
    }

    [Fact]
    public void KeysDoNothingOnAPhone()
    {
        Game game = new Game();
        game.StartRun(false);
        PlayerController player = Game.Find<PlayerController>();

        // On Android the same keys change neither speed nor state.
        game.Run("key F", "key Space");

        Assert.Equal(0f, player.velocity);
        Assert.Equal(PlayerState.Run, player.state);
    }

    [Fact]
    public void ObstacleIsThrownOnceItPassesTheRunner()
    {
        new Game();
        ObstacleObject box = new ObstacleObject(ObstacleType.Box, GameObject.Prefab("Box"), null);
        box.velocity = new Vector3(0, 0, -6f);
        box.setZPosition(0.4f);
        Engine.Step();

        // Update is called directly, outside Engine.Step, so Time.deltaTime keeps the last frame's
        // 1/60 s.
        box.Update();
        Assert.Equal(ObstacleState.None, box.state);
        box.Update();
        Assert.Equal(ObstacleState.Throw, box.state);
        Engine.Step();
        Assert.Null(box.gameObject.collider);

        // The loop stops after 120 calls, so a box that never leaves Throw fails the assertion
        // instead of looping forever.
        for (int i = 0; i < 120 && box.state == ObstacleState.Throw; i++) { box.Update(); }
        Assert.Equal(ObstacleState.Destroy, box.state);
    }
}
