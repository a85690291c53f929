/*
 * Exercises GameManager across stages: setup for each saved stage, truck loading and delivery,
 * score and stars on a win, the stage 9 camera flight, the mission timer, pause, restart, menu
 * buttons, the crane or truck choice and the score label. Each test builds a stage with
 * Play.Stage, sometimes with saved prefs. It drives the stage with frames, Engine.Touch or direct
 * calls, then asserts on GameManager fields, PlayerPrefs and Time.timeScale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void StageSetupFollowsTheSavedStage()
    {
        GameManager gm = Play.Stage(0);
        Assert.Equal("CLEAR THE TERRAIN", gm.missText.text);
        Assert.True(gm.Traktor[0].activeSelf && gm.Rocs.activeSelf && gm.stonePadlock.activeSelf);
        Assert.False(gm.Trucks.activeSelf || gm.cube.activeSelf || gm.timerPadloc.activeSelf);
        Assert.False(gm.isTimer || gm.GetComponent<LevelGenerator>().enabled);

        // Stage 4 is a truck stage: the truck is tagged Load, the cube stands at scladPoint's x,
        // and the timer runs.
        gm = Play.Stage(4);
        Play.Frames(1);
        Assert.Equal(GameManager.GameState.Play, gm.gameState);
        Assert.Equal("GO TO THE POINT", gm.missText.text);
        Assert.Equal("Load", gm.Trucks.tag);
        Assert.Equal(gm.scladPoint.transform.position.x, gm.cube.transform.position.x);
        Assert.True(gm.screenTruck.activeSelf && gm.TruckCanvas.activeSelf && gm.parking.activeSelf && gm.isTimer);

        Assert.Equal("CLEAR THE TERRAIN", Play.Stage(12).missText.text);
        Assert.Equal("Cell", Play.Stage(8).Trucks.tag);
        // With first set to 1, stage 5 keeps the saved construction level of 3, unlike the rows of
        // the next test.
        Assert.Equal(3, Play.Stage(5, ("constructionLevel", 3), ("first", 1)).constructionLevel);
    }

    /// <summary>
    /// With first set to 0, the saved level 3 gives way to a fixed level per stage: 1 for stage 5,
    /// 7 for stage 7 and 8 for stage 9. Only stage 9 shows heliStation, and only stage 7 shows
    /// parkingLot.
    /// </summary>
    [Theory]
    [InlineData(5, 1)]
    [InlineData(7, 7)]
    [InlineData(9, 8)]
    public void CraneStagesSetTheirConstructionLevel(int stage, int level)
    {
        GameManager gm = Play.Stage(stage, ("constructionLevel", 3), ("first", 0));
        Assert.Equal(level, gm.constructionLevel);
        Assert.True(gm.screenGame.activeSelf && gm.Crane[0].activeSelf && gm.Tutor1.activeSelf);
        Assert.False(gm.Trucks.activeSelf || gm.TruckCanvas.activeSelf || gm.isTruck);
        Assert.Equal(stage == 9, gm.heliStation.activeSelf);
        Assert.Equal(stage == 7, gm.parkingLot.activeSelf);
    }

    [Fact]
    public void TheTruckLoadsAtThePointThenWinsThere()
    {
        GameManager gm = Play.Stage(4);
        Play.Frames(1);
        // The first touch loads the truck. It shows cargo[1], retags the truck as Truck and moves
        // the cube to buildPosition's z. The second touch, at the new spot, wins.
        Engine.Touch(gm.Trucks, gm.cube);
        Assert.True(gm.cargo[1].activeSelf);
        Assert.Equal("DELIVER MATERIALS", gm.missText.text);
        Assert.Equal("Truck", gm.Trucks.tag);
        Assert.Equal(gm.buildPosition.transform.position.z, gm.cube.transform.position.z);
        Engine.Touch(gm.Trucks, gm.cube);
        Assert.True(gm.screenWin.activeSelf);

        gm = Play.Stage(8);
        // On stage 8 with the truck tagged Zoo, a touch must show cargo[3].
        gm.Trucks.tag = "Zoo";
        Engine.Touch(gm.Trucks, gm.cube);
        Assert.True(gm.cargo[3].activeSelf);

        gm = Play.Stage(1);
        // On stage 1, a beton block touching the cube must set the Win state.
        Engine.Touch(gm.beton[0], gm.cube);
        Assert.Equal(GameManager.GameState.Win, gm.gameState);
    }

    /// <summary>
    /// Stage 4 with Diff 1 earns 300 points. Score and BestScore4 both become the saved score plus
    /// 300. The rows expect 5200 to give 3 stars, 3100 and 400 to give 2 and 1, and a stored 3 to
    /// stay when the win earns only 2.
    /// </summary>
    [Theory]
    [InlineData(4900, 0, 3)]
    [InlineData(2800, 0, 2)]
    [InlineData(2800, 3, 3)]
    [InlineData(100, 0, 1)]
    public void WinScoresSavesAndGivesStars(int score, int storedStars, int stars)
    {
        GameManager gm = Play.Stage(4, ("Score", score), ("Diff", 1), ("lvl41", storedStars));
        gm.Win();
        Assert.Equal("LEVEL SCORE:         300", gm.RewardText.text);
        Assert.Equal(score + 300, PlayerPrefs.GetInt("Score"));
        Assert.Equal(score + 300, PlayerPrefs.GetInt("BestScore4"));
        Assert.Equal(stars, PlayerPrefs.GetInt("lvl41"));
        Assert.True(gm.screenWin.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // After the scene reloads, the new manager's playerInfo must record stage 4 as the level
        // ended.
        Engine.LoadScene(1);
        Assert.Equal(4, GameManager.Instance.playerInfo.LevelEnded);
    }

    [Fact]
    public void StageNineFliesTheCameraThenScoresAsStageTen()
    {
        GameManager gm = Play.Stage(9);
        Play.Frames(1);
        // On stage 9, Win first holds the win screen back. At frame 250 the camera must be within
        // 0.5 of halfway between its start and end marks. By frame 510 the stage counts as 10,
        // with a best score of 400, and the win screen is up.
        gm.Win();
        Assert.False(gm.screenWin.activeSelf);
        Play.Frames(250);
        Vector3 half = Vector3.Lerp(gm.startPositionCamera.transform.position, gm.endPositionCamera.transform.position, 0.5f);
        Assert.True((gm.mainCamera.transform.position - half).magnitude < 0.5f);
        Play.Frames(260);
        Assert.Equal(10, gm.CurrentBridge);
        Assert.Equal(400, PlayerPrefs.GetInt("BestScore10"));
        Assert.True(gm.screenWin.activeSelf);
    }

    [Fact]
    public void TheTimerCountsDownToLose()
    {
        GameManager gm = Play.Stage(6, ("booster1", 1));
        Play.Frames(50);
        // One second in, at fifty frames, both timer labels read 06:59.
        Assert.Equal("06:59", gm.missionTimerText.text);
        Assert.Equal("06:59", gm.missionTextTime.text);
        gm.TimeMission = 0.5f;
        // Thirty frames are 0.6 s, more than the 0.5 left, so the mission is lost. The lose screen
        // shows, booster1 is deleted and time stops.
        Play.Frames(30);
        Assert.True(gm.screenLose.activeSelf);
        Assert.False(gm.TruckCanvas.activeSelf || gm.screenGame.activeSelf);
        Assert.False(PlayerPrefs.HasKey("booster1"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PauseAndResume()
    {
        GameManager gm = Play.Stage(4);
        Play.Frames(1);
        gm.screenPause.SetActive(true);
        gm.PausePressed();
        Assert.Equal((GameManager.GameState.Pause, 0f), (gm.gameState, Time.timeScale));
        Assert.False(gm.TruckCanvas.activeSelf);
        // An unknown state name must leave the game paused.
        gm.ChangeState("Nowhere");
        Assert.Equal(GameManager.GameState.Pause, gm.gameState);
        gm.ButtonStartPressed();
        Assert.Equal((GameManager.GameState.Play, 1f), (gm.gameState, Time.timeScale));
        Assert.True(gm.TruckCanvas.activeSelf && gm.screenTruck.activeSelf);
        Assert.False(gm.screenPause.activeSelf);

        // On crane stage 5, resuming must not bring back the truck screen or the truck canvas.
        gm = Play.Stage(5);
        gm.PausePressed();
        gm.ButtonStartPressed();
        Assert.False(gm.TruckCanvas.activeSelf || gm.screenTruck.activeSelf);
    }

    [Fact]
    public void RestartLevelReloadsAfterTwoSeconds()
    {
        GameManager gm = Play.Stage(4);
        gm.RestartLevel();
        Play.Frames(98);
        // The manager compares equal to null only once destroyed, so the reload happens between
        // frame 98 and frame 102, about two seconds in.
        Assert.True(gm != null);
        Play.Frames(4);
        Assert.True(gm == null);
        Assert.NotNull(GameManager.Instance);

        gm = GameManager.Instance;
        Time.timeScale = 0;
        // With time stopped, LevelRestart still reloads within one frame and sets the time scale
        // back to 1.
        gm.LevelRestart();
        Play.Frames(1);
        Assert.True(gm == null && Time.timeScale == 1);
    }

    /// <summary>
    /// ButtonWinNext saves the next stage in ChosenLevel and an isNextMissions flag. Stage 2 gives
    /// 3 and 0, stage 4 gives 5 and 1, and stage 10 gives 0 and 0. The reloaded manager starts at
    /// that stage.
    /// </summary>
    [Theory]
    [InlineData(2, 3, 0)]
    [InlineData(4, 5, 1)]
    [InlineData(10, 0, 0)]
    public void WinNextSavesTheNextStage(int stage, int next, int isNext)
    {
        GameManager gm = Play.Stage(0);
        gm.CurrentBridge = stage;
        gm.ButtonWinNext();
        Play.Frames(1);
        Assert.Equal((next, isNext), (PlayerPrefs.GetInt("ChosenLevel"), PlayerPrefs.GetInt("isNextMissions")));
        Assert.Equal(next, GameManager.Instance.CurrentBridge);
    }

    [Theory]
    [InlineData("LoadMenu", 0)]
    [InlineData("LoadMenulLevel", 1)]
    [InlineData("ButtonBackToMenu", -1)]
    public void MenuButtonsLoadTheMenu(string button, int paramLevel)
    {
        GameManager gm = Play.Stage(3);
        Time.timeScale = 0;
        // Each public button method is called by name with the time scale at 0. After one frame a
        // ShopController must exist and the time scale must be 1. param_level must be 0, 1, or -1,
        // the default given to GetInt here.
        typeof(GameManager).GetMethod(button).Invoke(gm, null);
        Play.Frames(1);
        Assert.NotNull(Object.FindObjectOfType<ShopController>());
        Assert.Equal(paramLevel, PlayerPrefs.GetInt("param_level", -1));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CraneOrTruckAndTutorial()
    {
        GameManager gm = Play.Stage(4);
        // YouCrane puts the truck back at truckStartPosition's x and hides every truck screen.
        // YouTruck undoes this.
        gm.YouCrane();
        Assert.True(gm.screenGame.activeSelf && gm.Tutor1.activeSelf);
        Assert.False(gm.screenTruck.activeSelf || gm.Trucks.activeSelf || gm.TruckCanvas.activeSelf || gm.isTruck);
        Assert.Equal(gm.truckStartPosition.transform.position.x, gm.Trucks.transform.position.x);
        gm.YouTruck();
        Assert.True(gm.screenTruck.activeSelf && gm.Trucks.activeSelf && gm.TruckCanvas.activeSelf && gm.isTruck);
        Assert.False(gm.screenGame.activeSelf);

        gm.Tutor1.SetActive(false);
        // With Tutor1 off and the stage set to 16, Tutor must show Tutor2 and leave Tutor1 off.
        gm.CurrentBridge = 16;
        gm.Tutor();
        Assert.True(gm.Tutor2.activeSelf && !gm.Tutor1.activeSelf);
    }

    [Fact]
    public void ScoreLabelAndGoingBroke()
    {
        GameManager gm = Play.Stage(3, ("Score", 250));
        Play.Frames(1);
        Assert.Equal("250", ScoreText.Instance.score.text);

        // A negative saved score is still printed as is, but it opens the ads screen, stops time
        // and sets playerInfo.Score to -1.
        gm = Play.Stage(3, ("Score", -250));
        Play.Frames(1);
        Assert.Equal("-250", ScoreText.Instance.score.text);
        Assert.True(gm.screenAds.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(-1, gm.playerInfo.Score);
        gm.screenAds.SetActive(false);
        Time.timeScale = 1;
        // Once the ads screen is closed and time resumes, two frames must pass without it opening
        // again.
        Play.Frames(2);
        Assert.False(gm.screenAds.activeSelf);
    }
}
