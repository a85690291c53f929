/*
 * Exercises the crane construction stages through LevelGenerator. Each test sets a stage and saved
 * prefs with Play.Stage, runs frames or calls the generator directly, and then asserts on the
 * generator's tolerances, target blocks, the crane's pose, the placement flow and the win or
 * next-stage screens on GameManager. The Stage helper runs one frame after setup before reading
 * LevelGenerator.Instance, so every assertion sees the state after the first frame. Place drives
 * one full drop: it brings the carried block to a target, waits for Pass and then for finish to
 * clear, and checks where the target ended up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ConstructionTests
{
    /// <summary>
    /// Each pref is a (key, value) pair passed on to Play.Stage; the tests use Score, Diff,
    /// constructionLevel and first.
    /// </summary>
    static LevelGenerator Stage(int stage, params (string, int)[] prefs)
    {
        Play.Stage(stage, prefs);
        Play.Frames(1);
        return LevelGenerator.Instance;
    }

    /// <summary>
    /// Packs the five tolerances in a fixed order (HardnessDistance, wDistance, lDistance,
    /// hDistance, yRot), so a single tuple compare checks them all; every expected tuple below
    /// follows this order.
    /// </summary>
    static (float, float, float, float, float) Tolerances(LevelGenerator lg)
    {
        return (lg.HardnessDistance, lg.wDistance, lg.lDistance, lg.hDistance, lg.yRot);
    }

    /// <summary>
    /// Stage 5 with a saved score of 1500 and construction level 2; the stage 9 and stage 8 builds
    /// at the end, both with Diff 1, show that the tolerances change with stage and difficulty.
    /// </summary>
    [Fact]
    public void TheStageBuildsItsTargetsAndHandsOutTheFirstWall()
    {
        LevelGenerator lg = Stage(5, ("Score", 1500), ("constructionLevel", 2), ("first", 1));
        Assert.Equal((7f, 5f, 5f, 5f, 40f), Tolerances(lg));
        Assert.Equal(2, lg.CurrentLvl);
        // Of the mission wall objects at indices 1 to 3, only index 2, the same number as the
        // saved construction level, may be active.
        Assert.Equal(new[] { false, true, false }, lg.MissionObjWall.Skip(1).Take(3).Select(w => w.gameObject.activeSelf));
        Assert.Equal(6, lg.lvlObject.Count(o => o.activeSelf));
        Assert.Contains("package: 1500.", lg.StartText.text);
        Assert.Contains("build 3 stage", lg.StartText.text);
        // The stage must hand out two different wall targets and two cell targets, and every cell
        // target starts hidden.
        Assert.Equal(2, lg.wallsListD.Distinct().Count());
        Assert.Equal(2, lg.cellsListD.Count);
        Assert.True(lg.cellsListD.All(c => !c.activeSelf));
        // The first wall target must be visible, drawn with AlphaMat and have its BoxCollider off.
        // It must also share the very Mesh instance held by creatorObj.mesh.
        GameObject target = lg.wallsListD[0];
        Assert.True(target.activeSelf);
        Assert.Same(lg.AlphaMat, target.GetComponent<MeshRenderer>().material);
        Assert.False(target.GetComponent<BoxCollider>().enabled);
        Assert.Same(target.GetComponent<MeshFilter>().mesh, lg.creatorObj.mesh.mesh);
        // At the start the carried block is active and has no parent.
        Assert.True(lg.transportObj.gameObject.activeInHierarchy && lg.transportObj.transform.parent == null);

        lg = Stage(9, ("Diff", 1));
        Assert.Equal((5f, 3f, 3f, 3f, 30f), Tolerances(lg));
        // Stage 9 with Diff 1 hands out only one wall target and one cell target.
        Assert.Equal((1, 1), (lg.wallsListD.Count, lg.cellsListD.Count));
        Assert.Equal((20f, 30f, 30f, 30f, 70f), Tolerances(Stage(8, ("Diff", 1))));
    }

    [Fact]
    public void TheTwoTargetsOfEachKindAreDifferentBlocks()
    {
        // Twenty fresh stage 5 builds are run, so a choice of targets that varies between builds
        // is checked more than once.
        for (int i = 0; i < 20; i++)
        {
            LevelGenerator lg = Stage(5);
            Assert.NotSame(lg.cellsListD[0], lg.cellsListD[1]);
            Assert.NotSame(lg.wallsListD[0], lg.wallsListD[1]);
            // Count minus one equal to one means that exactly two entries of cellsG are active.
            Assert.Equal(1, lg.cellsG.Count(c => c.gameObject.activeSelf) - 1);
        }
    }

    /// <summary>
    /// Play.Hold gives an axis a value for a number of frames. The expected poses fit fixed rates
    /// per frame, and the later button run moves every part at once.
    /// </summary>
    [Fact]
    public void TheJoystickAndButtonsSteerTheCraneAndTheBlockFollows()
    {
        LevelGenerator lg = Stage(5);
        TowerCraneControl crane = Play.Get<TowerCraneControl>();
        Play.Hold("HorizontalTT", 1, 50);
        Assert.Equal(45, crane.platformCrane.transform.localEulerAngles.y, 1);
        // Both runs last twenty frames and differ only in input. A value of 0.5 must add 2 to a
        // hookBase that 0.25 brought to 15, which fits 0.2 per frame at full input starting from
        // 14.
        Play.Hold("HorizontalTAA", 0.25f, 20);
        Assert.Equal(15, crane.hookBase.transform.localPosition.z, 2);
        Play.Hold("HorizontalTAA", 0.5f, 20);
        Assert.Equal(17, crane.hookBase.transform.localPosition.z, 2);
        // At 0.2 per frame, two hundred frames of full reverse input run far past 5, so 5 is where
        // hookBase z is expected to stop. Likewise about 28 and about 2 are the expected ends for
        // the rope scale.
        Play.Hold("HorizontalTAA", -1, 200);
        Assert.Equal(5, crane.hookBase.transform.localPosition.z, 2);
        Play.Hold("VerticalTAA", -1, 300);
        Assert.InRange(crane.hookRope.transform.localScale.z, 28, 28.1);
        Play.Hold("VerticalTAA", 1, 300);
        Assert.InRange(crane.hookRope.transform.localScale.z, 1.9, 2);
        Play.Hold("VerticalTT", 1, 10);
        // Ten frames at full input tilt the hook 6 degrees, which is 0.6 per frame; the button run
        // below adds 30 degrees in fifty frames, the same rate.
        Assert.Equal(6, crane.hook.transform.localEulerAngles.z, 1);
        Play.Frames(100);
        // After a hundred frames with no input, the carried block must sit within 0.1 of the hook.
        Assert.True((lg.transportObj.transform.position - crane.hook.transform.position).magnitude < 0.1f);

        GameManager.Instance.isTruck = true;
        // Each button setter gets 1, and the fifty frames that follow move every part together.
        // The base goes to x 5, the platform yaw from 45 to 90, hookBase z from 5 to 10, the rope
        // scale z from about 2 to 7 and the hook tilt from 6 to 36.
        crane.SetMoveB(1);
        crane.SetRotateB(1);
        crane.SetMoveHFB(1);
        crane.SetMoveH(1);
        crane.SetRotateH(1);
        Play.Frames(50);
        Assert.Equal(5, crane.baseCrane.transform.position.x, 2);
        Assert.Equal(90, crane.platformCrane.transform.localEulerAngles.y, 1);
        Assert.Equal(10, crane.hookBase.transform.localPosition.z, 2);
        Assert.Equal(7, crane.hookRope.transform.localScale.z, 1);
        Assert.Equal(36, crane.hook.transform.localEulerAngles.z, 1);
    }

    /// <summary>
    /// Waits up to 200 frames for Pass, which must leave finish set, then up to 400 more frames for
    /// finish to clear.
    /// </summary>
    static void Place(LevelGenerator lg, GameObject target)
    {
        // The slot is read before the block is brought, so the last check compares the target with
        // where it stood before the drop.
        Vector3 slot = target.transform.position;
        Play.Bring(slot);
        for (int i = 0; i < 200 && !lg.Pass; i++) Play.Frames(1);
        Assert.True(lg.finish);
        for (int i = 0; i < 400 && lg.finish; i++) Play.Frames(1);
        Assert.True((target.transform.position - slot).magnitude < 0.05f);
        // Any target no longer in wallsListD must now show a material named concrete; this covers
        // placed walls and every cell target.
        if (!lg.wallsListD.Contains(target)) Assert.Equal("concrete", target.GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void BlocksBroughtHomeSeatAndTheNextStageFollows()
    {
        LevelGenerator lg = Stage(5, ("constructionLevel", 3), ("first", 1));
        GameManager gm = GameManager.Instance;
        // A placed wall leaves wallsListD, so index 0 always names the next pending wall.
        Place(lg, lg.wallsListD[0]);
        Assert.Single(lg.wallsListD);
        Place(lg, lg.wallsListD[0]);
        Assert.Empty(lg.wallsListD);
        // Once the walls are done, the carried block must be transportsObj[1].
        Assert.Same(lg.transportsObj[1], lg.transportObj.gameObject);
        Place(lg, lg.cellsListD[0]);
        Place(lg, lg.cellsListD[0]);
        Assert.True(gm.nextStageWindow.activeSelf);
        // Placing the last cell shows the next-stage window and saves construction level 4 at
        // once. After 110 more frames a new generator reports level 4.
        Assert.Equal(4, PlayerPrefs.GetInt("constructionLevel"));
        Play.Frames(110);
        Assert.Equal(4, LevelGenerator.Instance.CurrentLvl);
    }

    /// <summary>
    /// Stage 7 drops the block at an offset and a z tilt from the first wall target. The Diff 1
    /// rows fit 3 per axis, 5 on the overall distance and 30 degrees. For example, 2.5 on every
    /// axis is 4.33 away and seats. 2.95 on every axis stays under 3 per axis but is 5.11 away and
    /// does not seat. With Diff 0, an offset of 4 along x still seats.
    /// </summary>
    [Theory]
    [InlineData(0, 4, 0, 0, 0, true)]
    [InlineData(1, 4, 0, 0, 0, false)]
    [InlineData(1, 0, 0, 3.5f, 0, false)]
    [InlineData(1, 0, 3.5f, 0, 0, false)]
    [InlineData(1, 2.5f, 2.5f, 2.5f, 0, true)]
    [InlineData(1, 2.95f, 2.95f, 2.95f, 0, false)]
    [InlineData(1, 0, 0, 0, 35, false)]
    [InlineData(1, 0, 0, 0, -5, true)]
    public void ADropSeatsOnlyWithinEveryTolerance(int diff, float dx, float dy, float dz, float angle, bool seats)
    {
        LevelGenerator lg = Stage(7, ("Diff", diff));
        GameObject target = lg.wallsListD[0];
        // SmoothOnlyFollow is switched off, so the position and rotation written next are what the
        // following frame sees.
        lg.transportObj.GetComponent<SmoothOnlyFollow>().enabled = false;
        lg.transportObj.transform.position = target.transform.position + new Vector3(dx, dy, dz);
        lg.transportObj.transform.rotation = Quaternion.Euler(0, 0, angle);
        Play.Frames(1);
        // One frame is enough to decide Pass. After 400 more frames the target has left wallsListD
        // exactly when the block seated.
        Assert.Equal(seats, lg.Pass);
        Play.Frames(400);
        Assert.Equal(seats, !lg.wallsListD.Contains(target));
    }

    [Theory]
    [InlineData(5, 6, true)]
    [InlineData(5, 3, false)]
    [InlineData(7, 0, true)]
    [InlineData(9, 0, true)]
    public void ChangeBuildWinsAtTheStagesLastLevel(int stage, int level, bool wins)
    {
        LevelGenerator lg = Stage(stage, ("constructionLevel", level), ("first", 1));
        lg.ChangeBuild();
        GameManager gm = GameManager.Instance;
        // A win means either the win screen is up or the camera move has begun. Anything else must
        // show the next-stage window with isRestart set.
        Assert.Equal(wins, gm.screenWin.activeSelf || gm.isMoveCamera);
        Assert.Equal(!wins, gm.nextStageWindow.activeSelf && gm.isRestart);
    }

    /// <summary>
    /// At stage 5, level 6, and on a fresh stage 7, WinCheat must leave construction level 7 and
    /// show the win screen.
    /// </summary>
    [Fact]
    public void WinCheatAndNewChange()
    {
        LevelGenerator lg = Stage(5, ("constructionLevel", 6), ("first", 1));
        lg.WinCheat();
        Assert.Equal(7, GameManager.Instance.constructionLevel);
        Assert.True(GameManager.Instance.screenWin.activeSelf);

        lg = Stage(7);
        lg.WinCheat();
        Assert.Equal(7, GameManager.Instance.constructionLevel);
        Assert.True(GameManager.Instance.screenWin.activeSelf);

        // At stage 4 and level 2, newChange must save level 3 and a score of 300.
        Stage(4, ("constructionLevel", 2));
        LevelGenerator.Instance.newChange();
        Assert.Equal(3, PlayerPrefs.GetInt("constructionLevel"));
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void SetActiveObjWallShowsThePendingWallsOfTheCreatorsShape()
    {
        LevelGenerator lg = Stage(7);
        GameObject pending = lg.wallsListD[1];
        // A new, unrelated Mesh on creatorObj must hide the pending wall. Giving creatorObj that
        // wall's own Mesh object shows it again, drawn with AlphaMat.
        lg.creatorObj.mesh.mesh = new Mesh();
        lg.SetActiveObjWall();
        Assert.False(pending.activeSelf);
        lg.creatorObj.mesh.mesh = pending.GetComponent<MeshFilter>().mesh;
        lg.SetActiveObjWall();
        Assert.True(pending.activeSelf);
        Assert.Same(lg.AlphaMat, pending.GetComponent<MeshRenderer>().material);
    }

    /// <summary>
    /// Each step is checked on both sides of its frame. The ceiling appears between frames 49 and
    /// 51, the glass between 149 and 151, and the win screen between 249 and 251.
    /// </summary>
    [Fact]
    public void GlazingShowsCeilingThenGlassThenWins()
    {
        LevelGenerator lg = Stage(7);
        lg.SetGlass();
        Assert.Equal(lg.CameraPos[7].transform.position.y, Camera.main.transform.position.y);
        Assert.False(lg.GlassButton.activeSelf);
        Play.Frames(49);
        Assert.False(lg.Ceilings[7].activeSelf);
        Play.Frames(2);
        Assert.True(lg.Ceilings[7].activeSelf);
        Play.Frames(98);
        Assert.False(lg.Glass[7].activeSelf);
        Play.Frames(2);
        Assert.True(lg.Glass[7].activeSelf);
        Play.Frames(98);
        Assert.False(GameManager.Instance.screenWin.activeSelf);
        Play.Frames(2);
        Assert.True(GameManager.Instance.screenWin.activeSelf);
    }

    [Fact]
    public void ABlockThatHitsAWallIsCrushedForTwoSeconds()
    {
        TransportObj block = Stage(5).transportObj;
        // A speed of (3, 4, 0) has magnitude 5, which is the force expected when the block hits
        // the mast.
        block.rigid.velocity = new Vector3(3, 4, 0);
        Engine.Touch(block.gameObject, Play.Find("mast"));
        Assert.True(block.Crush);
        Assert.Equal(5, block.force, 3);
        // A second hit at speed 9 while still crushed must leave the force at 5.
        block.rigid.velocity = new Vector3(0, 0, 9);
        Engine.Touch(block.gameObject, Play.Find("mast"));
        Assert.Equal(5, block.force, 3);
        // After 101 frames, just over 100, the crush has ended.
        Play.Frames(101);
        Assert.False(block.Crush);

        // After Rew the block must be crushed again by frame 490 and free again by frame 510.
        block.Rew();
        Play.Frames(490);
        Assert.True(block.Crush);
        Play.Frames(20);
        Assert.False(block.Crush);

        // ResetCollider must add one BoxCollider, and the first BoxCollider must be a trigger.
        int boxes = block.GetComponents<BoxCollider>().Length;
        block.ResetCollider();
        Assert.Equal(boxes + 1, block.GetComponents<BoxCollider>().Length);
        Assert.True(block.GetComponents<BoxCollider>()[0].isTrigger);
    }
}
