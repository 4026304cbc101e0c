/*
 * Drives the game end to end through Program.Run, with the same commands the example host reads,
 * and checks which objects are active, their positions and facings, PlayerPrefs, Time.timeScale
 * and the printed lines. The constructor sends console output into a StringWriter, clears
 * PlayerPrefs and starts the MainMenu scene, so every test begins at a fresh menu after one frame.
 * Engine, Time and PlayerPrefs are static, so the assembly attribute keeps tests from running in
 * parallel. A wait of s seconds is round(s × 60) frames, and each frame adds timeScale/60 of game
 * time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays as the example host runs the game: the MainMenu scene and its first frame, then commands.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Set before Program.Start, so the ad lines from the menu's first frame are captured too.
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        // The first test expects 1 after the start, so beginning at 0 shows that the menu sets it
        // rather than keeping a value from an earlier test.
        Time.timeScale = 0;
        Program.Start();
    }

    static void Run(params string[] lines) { foreach (var line in lines) Program.Run(line); }
    static GameObject Get(string name) => Engine.objects.Find(o => o.name == name);
    // 1 for each named object that is active, 0 for each that is not.
    static string On(string names) => string.Concat(names.Split().Select(n => Get(n).activeSelf ? 1 : 0));
    static void Near(float x, float y, float z, Vector3 actual) => Assert.True(Vector3.Distance(new Vector3(x, y, z), actual) < 0.1f, actual.ToString());
    /// <summary>
    /// Counts whole output lines equal to the text, such as how many times a scene was loaded.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l == line);

    // Level n from the menu through the level selection; ok closes the alert.
    static UiManager Level(int n, bool ok = true)
    {
        // Each wait 0.1 gives six frames: a load asked for during a frame happens at that frame's
        // end, and the new scene needs frames of its own. Get then finds the UiManager of the
        // fresh Level scene, because the load cleared the old objects.
        Run("send MainMenu OnMainMenuButtons play", "wait 0.1", "send LevelSelection OnSelectLevelButttons " + n, "wait 0.1");
        if (ok) Run("send UiManager OnGamePlayButtons ok");
        return Get("UiManager").GetComponent<UiManager>();
    }

    [Fact]
    public void MainMenuShowsAdsAndAnswersItsButtons()
    {
        var menu = Get("MainMenu").GetComponent<MainMenu>();
        Assert.Equal(1, Time.timeScale);
        Run("send MainMenu OnMainMenuButtons rate", "send MainMenu OnMainMenuButtons moregames", "send MainMenu OnMainMenuButtons other");
        // The menu's first frame printed the banner request and the Chartboost line. The three
        // sends add two URLs, and other adds nothing.
        Assert.EndsWith($"AdMob RequestBanner\nChartboost showInterstitial HomeScreen\nOpenURL {menu.RateUsUrl}\nOpenURL {menu.MoreGamesUrl}\n", output.ToString());
        // With Admob inactive, a second MainMenu is woken by AddComponent and started by one
        // frame, and it prints only the Chartboost line, with no banner request.
        Get("Admob").SetActive(false);
        new GameObject("Menu").AddComponent<MainMenu>();
        Run("wait 0.02");
        Assert.EndsWith("OpenURL " + menu.MoreGamesUrl + "\nChartboost showInterstitial HomeScreen\n", output.ToString());
    }

    [Fact]
    public void FreeModeLoadsLevelWithoutTimerOrFuel()
    {
        var slider = Get("LoadingSlider").GetComponent<Slider>();
        Run("send MainMenu OnMainMenuButtons free", "wait 0.02");
        // slider still refers to the old scene's object after the load, so it keeps the 0.9
        // progress from the frame that ran LoadSceneAsync.
        Assert.Equal(0.9f, slider.value);
        Run("wait 0.02", "send UiManager ToggleFlyover", "wait 1");
        Assert.Equal(1, Time.timeScale);
        // Free mode shows no alert, leaves the timer at the host's 60 and keeps a full tank even
        // after a second with the fly toggle sent.
        Assert.Equal("100000", On("Hud AlertDialog TopBar Arrow FlyingArrow Level1"));
        Assert.Equal(60, Get("UiManager").GetComponent<UiManager>().Timer);
        Assert.Equal(100, Get("FuelBar").GetComponent<Slider>().value);
    }

    [Fact]
    public void LevelSelectionUnlocksLevelsAndGoesBack()
    {
        PlayerPrefs.SetInt("UnlockLevel", 3);
        Run("send MainMenu OnMainMenuButtons play", "wait 0.05");
        Assert.Contains("AdMob RequestInterstitial\nAdMob ShowInterstitial\n", output.ToString());
        // UnlockLevel 3 makes only the first three of the ten buttons interactable.
        Assert.Equal("1110000000", string.Concat(Get("LevelSelection").GetComponent<LevelSelection>().btns.Select(b => b.interactable ? 1 : 0)));
        Run("send LevelSelection Onback", "wait 0.02");
        Assert.NotNull(Get("MainMenu"));
        // An unlock past the ten buttons must not throw: Engine prints a script exception under
        // its type name, which would contain Exception.
        PlayerPrefs.SetInt("UnlockLevel", 11);
        Run("send MainMenu OnMainMenuButtons play", "wait 0.05");
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void LevelStartsFrozenUnderTheAlertUntilOk()
    {
        var ui = Level(4, false);
        Run("wait 1");
        // The default of 1 makes this check prove that freemode was written as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("freemode", 1));
        Assert.Equal("10001", On("Level4 Level3 Level5 Hud AlertDialog"));
        // After a second under the alert the timer still reads its full 140. After ok, one second
        // of 60 frames takes it to 139.
        Assert.Equal(140, ui.TimeSlider.value);
        Assert.Equal(140, ui.TimeSlider.maxValue);
        Run("send UiManager OnGamePlayButtons ok", "wait 1");
        Assert.Equal("10", On("Hud AlertDialog"));
        Assert.Equal(139, ui.Timer, 0.05f);
    }

    [Fact]
    public void LevelOutsideTheTenKeepsTheInspectorTime()
    {
        // Level 11 is outside the ten, so the host's 60 stays and no Levels object is shown.
        var ui = Level(11);
        Assert.Equal(60, ui.Timer, 0.05f);
        Assert.DoesNotContain(ui.Levels, l => l.activeSelf);
    }

    [Fact]
    public void TimerRunsOutIntoOneGameOver()
    {
        Level(1).Timer = 1;
        // Timer 1 is not yet out after 54 frames (0.9 s), and GameOver is up by 1.1 s. A further
        // second of Updates adds no second Unity Ads Show.
        Run("wait 0.9");
        Assert.Equal("01", On("GameOver Hud"));
        Run("wait 0.2", "wait 1");
        Assert.Equal("10", On("GameOver Hud"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("Unity Ads Show"));
    }

    [Fact]
    public void FlyToggleTakesOffAndLandsOnlyOnTheGround()
    {
        var ui = Level(1);
        // Euler(0,90,0) turns forward (0,0,1) into (1,0,0). The flying car must take over the
        // player's place and facing.
        Get("Player").transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("move Player 3 0 4", "send UiManager ToggleFlyover", "wait 0.05");
        Assert.Equal("01", On("Player FlyingCar"));
        Near(3, 0, 4, ui.FlyingCar.transform.position);
        Near(1, 0, 0, ui.FlyingCar.transform.forward);
        Assert.Same(ui.FlyingCar.transform, ui.Camera.target);
        Assert.Equal("wings fly_on", ui.WingsOn.GetComponent<Animation>().clip + " " + ui.FlyToggle.GetComponent<Image>().sprite.name);
        // Three frames of flight leave 99.7 of 100.
        Assert.Equal(99.7f, ui.FuelBar.value, 0.01f);
        // In the air with no ground contact the toggle is refused. OnCollisionEnter sets
        // IsOnGround, and then the car lands where the flying car is, at (6,8,0).
        Run("move FlyingCar 6 8 0", "send UiManager ToggleFlyover");
        Assert.Equal("01", On("Player FlyingCar"));
        Run("send FlyingCar OnCollisionEnter Map", "send UiManager ToggleFlyover");
        Assert.Equal("10", On("Player FlyingCar"));
        Near(6, 8, 0, ui.LandCar.transform.position);
        Assert.Same(ui.LandCar.transform, ui.Camera.target);
        Assert.Equal("wingsclose fly_off", ui.WingsOff.GetComponent<Animation>().clip + " " + ui.FlyToggle.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void EmptyTankLandsOnceAndRefillArmsItAgain()
    {
        var ui = Level(1);
        Run("send UiManager ToggleFlyover", "move FlyingCar 0 9 0");
        // With the tank nearly empty, three frames force a landing where the car hangs, at height
        // 9, and show the warning.
        ui.FuelBar.value = 0.15f;
        Run("wait 0.05");
        Assert.Equal("11", On("Player FuelWarning"));
        Near(0, 9, 0, ui.LandCar.transform.position);
        Run("wait 3");
        Assert.Equal("0", On("FuelWarning"));
        // With the tank still empty, the toggle leaves the car on the ground and shows the warning
        // again. 2.9 s is before the warning hides and 3.1 s is after.
        Run("send UiManager ToggleFlyover", "wait 2.9");
        Assert.Equal("101", On("Player FlyingCar FuelWarning"));
        Run("wait 0.2", "send UiManager RefillFuel");
        Assert.Equal(100, ui.FuelBar.value);
        // After a refill, emptying the tank warns again.
        ui.FuelBar.value = 0;
        Run("wait 0.05");
        Assert.Equal("1", On("FuelWarning"));
    }

    [Fact]
    public void FlyAlertShowsFiveSeconds()
    {
        var animator = Level(1).FlyToggle.GetComponent<Animator>();
        // 4.9 s and 5.1 s fall on either side of the five seconds.
        Run("send UiManager FlyAlert", "wait 4.9");
        Assert.Equal("True 1", animator.enabled + " " + On("Flywarning"));
        Run("wait 0.2");
        Assert.Equal("False 0", animator.enabled + " " + On("Flywarning"));
    }

    [Fact]
    public void BustedIsGameOverFourSecondsLater()
    {
        Level(1);
        // 3.9 s and 4.1 s fall on either side of the four-second delay.
        Run("send UiManager HelicopterBusted", "wait 3.9");
        Assert.Equal("10", On("HeliBusted GameOver"));
        Run("wait 0.2");
        Assert.Equal("1", On("GameOver"));
    }

    [Fact]
    public void CrashExplodesAtTheContactAndEndsTheGame()
    {
        Level(1);
        // The contact is the Chaser's position at the send, before it moves. Explosion(Clone)
        // appears there, Player is gone from Engine.objects, and GameOver comes between 0.4 s and
        // 0.6 s.
        Run("move Chaser 2 0 7", "send UiManager DestroyCar Chaser", "wait 0.4");
        Near(2, 0, 7, Get("Explosion(Clone)").transform.position);
        Assert.Null(Get("Player"));
        Assert.Equal("0", On("GameOver"));
        Run("wait 0.2");
        Assert.Equal("1", On("GameOver"));
    }

    [Fact]
    public void LevelCompleteUnlocksOneLevelOnce()
    {
        Level(1);
        // Sent twice, it still raises UnlockLevel from 1 to 2 only. Completing level 1 again after
        // retry leaves it at 2.
        Run("send UiManager ShowLevelComplete", "send UiManager ShowLevelComplete");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevel"));
        Assert.Equal("10", On("LevelComplete Hud"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, Count("Unity Ads Show"));
        Run("send UiManager OnGamePlayButtons retry", "wait 0.1", "send UiManager ShowLevelComplete");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevel"));
    }

    [Fact]
    public void GameButtonsPauseResumeRateAndLoadScenes()
    {
        var ui = Level(2);
        Run("send UiManager OnGamePlayButtons pause");
        Assert.Equal("1 0", On("PauseDialogue") + " " + Time.timeScale);
        // One ShowInterstitial came with the level selection, as the selection test shows, and the
        // second came with pause.
        Assert.Equal(2, Count("AdMob ShowInterstitial"));
        Run("send UiManager OnGamePlayButtons resume", "send UiManager OnGamePlayButtons rate");
        Assert.Equal("0 1", On("PauseDialogue") + " " + Time.timeScale);
        Assert.EndsWith($"OpenURL {ui.rateUrl}\n", output.ToString());
        Run("send UiManager OnGamePlayButtons next", "wait 0.05", "send UiManager OnGamePlayButtons retry", "wait 0.05");
        // Level(2), next and retry make three loads, and retry keeps Level3.
        Assert.Equal(3, Count("scene Level"));
        Assert.Equal("1", On("Level3"));
        Run("send UiManager OnGamePlayButtons home", "wait 0.05");
        Assert.NotNull(Get("MainMenu"));
    }

    [Fact]
    public void CameraKeepsItsOffsetFromEitherCar()
    {
        Level(1);
        Run("move Player 4 0 4", "wait 0.05");
        // The camera starts (0,5,-10) from the player at the origin. The player at (4,0,4) puts
        // the camera at (4,5,-6), and the same offset holds on the flying car at (4,10,4).
        Near(4, 5, -6, Get("Camera").transform.position);
        Run("send UiManager ToggleFlyover", "move FlyingCar 4 10 4", "wait 0.05");
        Near(4, 15, -6, Get("Camera").transform.position);
    }

    [Fact]
    public void WalkerWalksItsWayRoundAndStartsAgain()
    {
        Level(1);
        var walker = Get("Walker").GetComponent<MoveCivillian>();
        Run("wait 2");
        // The walker starts at (-5,0,0) heading for Way1 at (10,0,0). 10 units in 2 s is about 5 a
        // second, so it reaches Way1 near 3 s, Way2 near 5 s and Way3 near 7 s. Each later check
        // names the way after the last one reached.
        Near(5, 0, 0, walker.transform.position);
        Run("wait 1.5");
        Assert.Equal("Way2", walker.Target.name);
        Run("wait 2");
        Assert.Equal("Way3", walker.Target.name);
        Run("wait 1.5");
        Assert.Equal("Way1", walker.Target.name);
    }

    [Fact]
    public void RescueClimbsFromTheFrameAfterTheHoldPointComesNear()
    {
        Level(1, false);
        var rescue = Get("Rescue").transform;
        // The hold point comes to about 3.2 from the rescue. The first frame only notices it, and
        // the rescue moves on the second.
        Run("move HoldPoint -20 3 1", "wait 0.02");
        Near(-20, 0, 0, rescue.position);
        Run("wait 0.02");
        Near(-20, 0.9f, 1, rescue.position);
        Assert.Equal("climb", rescue.GetComponent<Animator>().trigger);
        Get("HoldPoint").SetActive(false);
        Run("wait 0.02");
        // Deactivating the hold point prints the line once, in the next frame.
        Assert.Equal(1, Count("i m false"));
    }

    [Fact]
    public void LandingPadTakesOnlyThePlayer()
    {
        Level(1, false);
        var pad = Get("Cylinder").GetComponent<CylinderBehaviour>();
        Run("send Cylinder OnCollisionEnter Chaser");
        Assert.False(pad.IsLanded);
        // The Chaser's collision is ignored, so it stays where the scene put it.
        Near(0, 0, -20, Get("Chaser").transform.position);
        Run("move Player 1 2 3", "send Cylinder OnCollisionEnter Player");
        Assert.True(pad.IsLanded);
        // The player takes SpawnPoint's x and z, keeps its own height 2, and gets SpawnPoint's
        // 90-degree turn, so it faces +x.
        Near(50, 2, 50, Get("Player").transform.position);
        Near(1, 0, 0, Get("Player").transform.forward);
    }

    [Fact]
    public void SirenFlashesEveryHalfSecond()
    {
        Level(1);
        var light = Get("Police").GetComponent<Light>();
        Run("wait 0.3");
        // Checks at 0.3, 0.7 and 1.2 s fall in successive half seconds: on, off, on.
        Assert.True(light.enabled);
        Run("wait 0.4");
        Assert.False(light.enabled);
        Run("wait 0.5");
        Assert.True(light.enabled);
    }

    [Fact]
    public void StoppingCameraDescendsTenSecondsThenRisesAndRestarts()
    {
        Level(1);
        var camera = Get("CutsceneCamera");
        Run("wait 5");
        // The camera goes down 1 unit a second from 20: 15 at 5 s, then rises to 11 by 11 s with
        // Held hidden. Deactivating drops its coroutines, and reactivating starts it again, down
        // to 10 a second later.
        Near(0, 15, 0, camera.transform.position);
        Run("wait 6");
        Near(0, 11, 0, camera.transform.position);
        Assert.Equal("0", On("Held"));
        camera.SetActive(false);
        camera.SetActive(true);
        Run("wait 1");
        Near(0, 10, 0, camera.transform.position);
    }

    [Fact]
    public void ArrowFacesTheFinalPoint()
    {
        Level(1);
        // FinalPoint at (30,0,40) is 50 from the origin, so the direction is (0.6,0,0.8). From
        // (30,0,50) it points straight back, (0,0,-1).
        Near(0.6f, 0, 0.8f, Get("Arrow").transform.forward);
        Run("move Arrow 30 0 50", "wait 0.02");
        Near(0, 0, -1, Get("Arrow").transform.forward);
    }

    [Fact]
    public void ChaserMovesAlongItsOwnForward()
    {
        Level(1);
        Get("Chaser").transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("wait 1");
        // Turned to face +x, the Chaser goes 5 units in a second along +x, not along world z.
        Near(5, 0, -20, Get("Chaser").transform.position);
    }

    [Fact]
    public void SpinnerTurnsEachFrameUnlessPaused()
    {
        Level(1);
        var spinner = Get("Spinner").transform;
        spinner.rotation = Quaternion.identity;
        Run("wait 1.5");
        // 90 frames at RotationSpeedY 1 turn it 90 degrees, so the speed is per frame. With
        // IS_PAUSED 1 it holds still.
        Near(1, 0, 0, spinner.forward);
        PlayerPrefs.SetInt("IS_PAUSED", 1);
        Run("wait 1.5");
        Near(1, 0, 0, spinner.forward);
    }
}
