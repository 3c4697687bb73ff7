/*
 * Runs the game scripts through Player.Do, one command string at a time as if typed, then checks
 * shown objects, widget lines in Player.Screen, PlayerPrefs and engine statics. Every test starts
 * with Player.Load or StartLevel, which rebuilds the scene and drops pending Invoke calls.
 * Time.time is never reset, so each timing checked is an offset from the test's own start; Invoke
 * due times are set relative to the calling moment. Time.timeScale and AudioListener.volume also
 * carry over between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the scripts' shared static state.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before each one; with saved cleared,
    /// GetInt gives 0 for every key, and fAd goes back to true because
    /// LevelButtonsLoadTheirSceneAndAskForTheMenuAdOnce expects the first level button of a test to
    /// save showMenuAds.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.saved.Clear();
        mainMenuController.fAd = true;
        CarMain.my_speedKph = 0;
        CarCameras.waitSecond = 0;
        CamSmoothFollow.height = 0;
    }

    /// <summary>
    /// Unlike Main, no screen is printed; a scene that a line asks for is loaded before the next
    /// line runs.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Player.Do(line);
    }

    /// <summary>
    /// Find returns null for names outside Player's object list, such as widget names like
    /// timerText, and this then throws; widgets are checked through Screen text.
    /// </summary>
    static bool Shown(string name)
    {
        return Player.Find(name).activeSelf;
    }

    /// <summary>
    /// The level button's scene loads inside Do, so the test continues in scene 2, level 1.
    /// </summary>
    static void StartLevel()
    {
        Player.Load(1);
        Run("click level1_ButtonMethod");
    }

    [Fact]
    public void MenuRestoresSoundAndUnlocksFinishedLevels()
    {
        // With sound 1 the menu sets full volume, and with levelComplete 4 the lock buttons up to
        // 4 go and lock 5 stays.
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetInt("levelComplete", 4);
        Player.Load(1);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("soundOn"));
        Assert.False(Shown("soundOff"));
        Assert.False(Shown("lockButton4"));
        Assert.True(Shown("lockButton5"));
    }

    [Fact]
    public void SoundSettingMissingMutesAndOtherValuesChangeNothing()
    {
        // A missing sound key reads as 0, which mutes and shows only soundOff.
        Player.Load(1);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("soundOff"));
        Assert.False(Shown("soundOn"));

        // sound 7 is neither 0 nor 1: volume keeps the 0.5 set here and both buttons keep their
        // starting shown state.
        AudioListener.volume = 0.5f;
        PlayerPrefs.SetInt("sound", 7);
        Player.Load(1);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.True(Shown("soundOn") && Shown("soundOff"));
    }

    [Fact]
    public void UnlockThresholdsAtTheirEdges()
    {
        // Edges: levelComplete 1 leaves lock 2 shown, and 10 removes lock 10.
        PlayerPrefs.SetInt("levelComplete", 1);
        Player.Load(1);
        Assert.True(Shown("lockButton2"));

        PlayerPrefs.SetInt("levelComplete", 10);
        Player.Load(1);
        Assert.False(Shown("lockButton10"));
    }

    [Fact]
    public void SoundButtonsMuteAndUnmuteAndSave()
    {
        Player.Load(1);
        // soundOffMethod turns sound on, with volume 1 and 1 saved, and soundOnMethod does the
        // reverse.
        Run("click soundOffMethod");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(Shown("soundOn"));

        Run("click soundOnMethod");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(Shown("soundOff"));
    }

    [Fact]
    public void PlayOpensLevelDialogAndBackClosesIt()
    {
        Player.Load(1);
        Run("click playButtonMethod");
        Assert.True(Shown("levelSelectiocDg"));
        Run("click backButtonMethod");
        Assert.False(Shown("levelSelectiocDg"));
    }

    [Fact]
    public void LevelButtonsLoadTheirSceneAndAskForTheMenuAdOnce()
    {
        Player.Load(1);
        // The reference is taken before the click because Load clears the object list; the menu's
        // object stays readable afterwards.
        GameObject loading = Player.Find("loading");
        Run("click level1_ButtonMethod");
        Assert.True(loading.activeSelf);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("true", PlayerPrefs.saved["showMenuAds"]);

        // The key is removed so a second save would show; the home button reloads the menu before
        // level 10.
        PlayerPrefs.saved.Remove("showMenuAds");
        Run("click homeButtonMethod", "click level10_ButtonMethod");
        Assert.Equal(11, Application.loadedLevel);
        Assert.False(PlayerPrefs.saved.ContainsKey("showMenuAds"));
    }

    [Fact]
    public void EscapeTogglesQuitDialogNoClosesYesQuits()
    {
        Player.Load(1);
        Run("key Escape");
        Assert.True(Shown("QuitDg"));
        Run("key Escape");
        Assert.False(Shown("QuitDg"));
        Run("key Escape", "click noButtonMethod");
        Assert.False(Shown("QuitDg"));
        Run("click yesButtonMethod");
        // The constructor doesn't reset quitCalled, so it is cleared here.
        Assert.True(Application.quitCalled);
        Application.quitCalled = false;
    }

    [Fact]
    public void EscapeClosesLevelDialogBeforeQuitDialog()
    {
        Player.Load(1);
        // The first Escape closes only the level dialog; the second opens the quit dialog.
        Run("click playButtonMethod", "key Escape");
        Assert.False(Shown("levelSelectiocDg"));
        Assert.False(Shown("QuitDg"));
        Run("key Escape");
        Assert.True(Shown("QuitDg"));
    }

    [Fact]
    public void MoreOpensStoreAndShareHandsTitleAndAddress()
    {
        // Captures what the OpenURL and ShareURL stubs print; the console is restored before the
        // asserts.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Player.Load(1);
        Run("click moreButtonMethod", "click shareButtonMethod");
        Console.SetOut(console);
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Sample+Studio", output.ToString());
        Assert.Contains("share \"Vehicles Transporter Big Truck\" https://play.google.com/", output.ToString());
    }

    [Fact]
    public void LevelStartsAtSlotOneAndTimerRunsOutToFail()
    {
        StartLevel();
        Assert.True(Shown("parking1"));
        Assert.False(Shown("parking2") || Shown("parkingWall1") || Shown("parkingWall4"));
        // 19 frames: after 1.9 s the timer still reads 120, after 2.9 s 119, after 121.9 s 0 with
        // no fail dialog, and by 122.1 s the dialog is shown.
        Run("wait 1.9");
        Assert.Contains("timerText: 120\n", Player.Screen());
        Run("wait 1");
        Assert.Contains("timerText: 119\n", Player.Screen());
        Run("wait 119");
        Assert.Contains("timerText: 0\n", Player.Screen());
        Assert.False(Shown("levelFailedDg"));
        Run("wait 0.2");
        Assert.True(Shown("levelFailedDg"));
    }

    [Fact]
    public void ParkingStagesShowTheirSlotsAndWalls()
    {
        StartLevel();
        // nextParking is static, so set writes it directly and one frame lets Update react: stage
        // n shows parking n and wall n − 1, and stage 5 adds wall 4.
        Run("set gameController.nextParking 2", "wait 0.1");
        Assert.True(Shown("parking2") && Shown("parkingWall1"));
        Assert.False(Shown("parking3"));
        Run("set gameController.nextParking 3", "wait 0.1");
        Assert.True(Shown("parking3") && Shown("parkingWall2"));
        Assert.False(Shown("parking4") || Shown("parkingWall3"));
        Run("set gameController.nextParking 4", "wait 0.1");
        Assert.True(Shown("parking4") && Shown("parkingWall3"));
        Assert.False(Shown("parkingWall4"));
        Run("set gameController.nextParking 5", "wait 0.1");
        Assert.True(Shown("parkingWall4"));
    }

    [Fact]
    public void SpeedAndLoadingBarShowTheVehicleValues()
    {
        StartLevel();
        // 100 kph shows as 62 mph; waitSecond 0.35 gives fill 0.35 and "35 %" with the bar
        // background shown, and 1 disables the bar and hides it.
        Run("set CarMain.my_speedKph 100", "set CarCameras.waitSecond 0.35", "wait 0.1");
        string screen = Player.Screen();
        Assert.Contains("kph: 100\n", screen);
        Assert.Contains("mph: 62\n", screen);
        Assert.Contains("progressBar: enabled True, fill 0.35\n", screen);
        Assert.Contains("percentage: 35 %\n", screen);
        Assert.True(Shown("bg_progressbar"));

        Run("set CarCameras.waitSecond 1", "wait 0.1");
        Assert.Contains("progressBar: enabled False, fill 1\n", Player.Screen());
        Assert.False(Shown("bg_progressbar"));
    }

    [Fact]
    public void PauseFreezesTheLevelAndResumeRestartsIt()
    {
        StartLevel();
        // Paused at 2.5 s with the timer at 119; with timeScale 0, five seconds of frames add no
        // game time, so it stays 119.
        Run("wait 2.5", "click pauseBtnButtonMethod");
        Assert.True(Shown("pauseDg"));
        Assert.False(Shown("controlss") || Shown("pauseBtn"));
        Assert.True(Time.timeScale < 1e-9);
        Assert.Equal("true", PlayerPrefs.saved["showAds"]);
        Run("wait 5");
        Assert.Contains("timerText: 119\n", Player.Screen());

        Run("click resumeButtonMethod");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("pauseDg"));

        // After resuming, Escape opens and closes the pause dialog, and closing shows the controls
        // again.
        Run("key Escape");
        Assert.True(Shown("pauseDg"));
        Run("key Escape");
        Assert.False(Shown("pauseDg"));
        Assert.True(Shown("controlss"));
    }

    [Fact]
    public void DialogButtonsGoHomeRestartAndNext()
    {
        StartLevel();
        // Home gives scene 1 and level 3 gives scene 4; restart reloads scene 4 with new objects,
        // and next gives scene 5.
        Run("click homeButtonMethod");
        Assert.Equal(1, Application.loadedLevel);
        Run("click level3_ButtonMethod");
        GameObject before = Player.Find("pauseDg");
        Run("click restartButtonMethod");
        Assert.Equal(4, Application.loadedLevel);
        Assert.NotSame(before, Player.Find("pauseDg"));
        Run("click nextButtonMethod");
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void CarHittingAWallFailsAndTouchingTheTruckLowersTheCamera()
    {
        StartLevel();
        // "truck" is the truck holder; "wall" is no object, so the car meets a bare untagged one,
        // which fails the level.
        Run("hit car truck", "wait 0.1");
        Assert.Equal(1f, CamSmoothFollow.height);
        Assert.False(Shown("levelFailedDg"));
        Run("hit car wall", "wait 0.1");
        Assert.True(Shown("levelFailedDg"));
        Assert.False(Shown("controlss"));
    }

    [Fact]
    public void GroundTruckAndPlayerCarContactsEndNothing()
    {
        StartLevel();
        // myPlane is no object, and the truck meets the car holder; none of these contacts fails
        // the level.
        Run("hit car myPlane", "hit truck myPlane", "hit truck car", "wait 0.1");
        Assert.False(Shown("levelFailedDg"));
    }

    [Fact]
    public void AfterACrashOnlyTheFailDialogOpensAndEscapeDoesNotPause()
    {
        StartLevel();
        // After a crash, the goal entry and Escape leave only the fail dialog shown.
        Run("hit truck wall", "wait 0.1", "enter goal truck_body", "key Escape");
        Assert.True(Shown("levelFailedDg"));
        Assert.False(Shown("levelComDg") || Shown("pauseDg"));
    }

    [Fact]
    public void TruckInGoalOpensSuccessDialogAndSavesTheScene()
    {
        StartLevel();
        // The car entering the goal does nothing; truck_body at 3.2 s opens the success dialog,
        // saves 118 seconds left and saves levelComplete 2, the loaded scene.
        Run("wait 3.1", "enter goal car", "wait 0.1");
        Assert.False(Shown("levelComDg"));
        Run("enter goal truck_body", "wait 0.1", "key Escape");
        Assert.True(Shown("levelComDg"));
        Assert.False(Shown("pauseDg"));
        Assert.Contains("savedTime: 118\n", Player.Screen());
        Assert.Equal(2, PlayerPrefs.GetInt("levelComplete"));
    }

    [Fact]
    public void FinishingALowerLevelKeepsTheHighest()
    {
        // A saved 5 stays when the level in scene 2 is finished.
        PlayerPrefs.SetInt("levelComplete", 5);
        StartLevel();
        Run("enter goal truck_body", "wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("levelComplete"));
    }

    [Fact]
    public void MapShowsAtStartHidesAfterFourSecondsAndOnEscape()
    {
        StartLevel();
        // The map is still shown at 3.9 s and gone by 4.1 s; the map button reopens it and Escape
        // closes it.
        Run("wait 3.9");
        Assert.True(Shown("MapPanel"));
        Run("wait 0.2");
        Assert.False(Shown("MapPanel"));
        Run("click mapButtonMethod");
        Assert.True(Shown("MapPanel"));
        Run("key Escape");
        Assert.False(Shown("MapPanel"));
    }
}
