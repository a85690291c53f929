/*
 * Checks the port level scene (scene 2), its per-level scenery and several small scripts in scene
 * 1. These scripts make the ship sway, have objects follow targets, scale a rope, lift a deck, and
 * move a slider and labels. Each test reloads onto a fresh save with Play.Load, moves objects or
 * joystick axes, and advances time with Play.Frames. It then compares transforms, components or
 * render settings. Objects are looked up by name through Play.Find, which returns the first object
 * with that name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PortTests
{
    /// <summary>
    /// Distance between two objects' world positions; comparing it with 0 asserts that an object
    /// was placed exactly on a marker.
    /// </summary>
    static float Distance(GameObject a, GameObject b)
    {
        return (a.transform.position - b.transform.position).magnitude;
    }

    [Fact]
    public void TheLevelIsLaidOutFromSavedProgress()
    {
        // An empty save means location 0 and level 0: no bridge is built, and the excavator and
        // tutorial sit at their 0_0 markers.
        Play.Load(2);
        LevelController level = Play.Get<LevelController>();
        Assert.Equal(0, Distance(level.excavator.gameObject, Play.Find("excavatorPlace0_0")));
        Assert.DoesNotContain(level.locations.SelectMany(l => l.bridges), b => b.activeSelf);
        Assert.True(Play.Find("tutorial0_0").activeSelf);

        // The bridges of both locations are flattened in order, four per location. Location 0
        // shows LevelsCount0 = 3 bridges and location 1 shows LevelsCurrent1 = 2 bridges, giving
        // true,true,true,false,true,true,false,false.
        Play.Load(2, ("Location", 1), ("LevelsCount0", 3), ("LevelsCurrent1", 2), ("LevelsCount1", 4));
        level = Play.Get<LevelController>();
        Assert.Equal(new[] { true, true, true, false, true, true, false, false }, level.locations.SelectMany(l => l.bridges).Select(b => b.activeSelf));
        Assert.Equal(0, Distance(level.excavator.gameObject, Play.Find("excavatorPlace1_2")));
        Assert.Equal(0, Distance(level.dropplaces.gameObject, Play.Find("bridge1_2")));
        Assert.Same(Play.Find("goodsStart1_2").transform, GoodsController.Instance.startPosition);
        Assert.True(Play.Find("tutorial1_2").activeSelf && !Play.Find("tutorial0_0").activeSelf);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    public void EachLevelShowsItsSceneryShipAndSky(int n)
    {
        Play.Load(2);
        LevelController level = Play.Get<LevelController>();
        // Calls the public LevelN method by reflection, so one theory covers all five levels.
        typeof(LevelController).GetMethod("Level" + n).Invoke(level, null);
        Assert.True(Play.Find("level" + n + "Object0").activeSelf && Play.Find("level" + n + "Object1").activeSelf);
        // n % 10 + 1 is the next level, wrapping 10 to 1 (for example 7→8, 10→1), so another
        // level's scenery must stay hidden.
        Assert.False(Play.Find("level" + (n % 10 + 1) + "Object0").activeSelf);
        // Levels 7 and 8 are stormy, with sway on and the storm sky; only level 9 raises minHookY
        // to 2.
        bool storm = n == 7 || n == 8;
        Assert.Equal(storm, level.swayShip.enabled);
        Assert.Same(storm ? level.skyStorm : level.skyCalm, RenderSettings.skybox);
        Assert.Equal(n == 9 ? 2f : 1f, Play.Get<Main>().minHookY);
    }

    [Fact]
    public void TheShipSwaysOnlyWhileEnabled()
    {
        Play.Load(2);
        LevelController level = Play.Get<LevelController>();
        Transform ship = level.swayShip.transform;
        level.Level1();
        Play.Frames(100);
        // Level1 turns sway off, so the ship's rotation stays exactly zero after 100 frames.
        Assert.Equal(Vector3.zero, ship.eulerAngles);
        level.Level7();
        float maxTilt = 0;
        for (int i = 0; i < 300; i++)
        {
            Play.Frames(1);
            // eulerAngles.x lies in 0..360, so a tilt of -2 reads as 358; folding turns it back
            // into a magnitude of 2.
            float x = ship.eulerAngles.x > 180 ? 360 - ship.eulerAngles.x : ship.eulerAngles.x;
            maxTilt = System.Math.Max(maxTilt, x);
        }
        Assert.InRange(maxTilt, 0.5f, 4f);
    }

    [Fact]
    public void SmoothOnlyFollowFollowsItsTarget()
    {
        Play.Load(1, ("ChosenLevel", 5));
        Play.Frames(1);
        SmoothOnlyFollow follow = LevelGenerator.Instance.transportObj.GetComponent<SmoothOnlyFollow>();
        Vector3 hook = follow.target.position;
        // The follower starts 10 units off on x. One smooth frame leaves 9; with isFixed one frame
        // leaves 8.1, again 90% of the gap. At timeScale 0 it holds still whether fixed or not,
        // and with isSmooth off it lands on the hook.
        follow.transform.position = hook + new Vector3(10, 0, 0);
        Play.Frames(1);
        Assert.Equal(hook.x + 9, follow.transform.position.x, 3);
        follow.isFixed = true;
        Play.Frames(1);
        Assert.Equal(hook.x + 8.1f, follow.transform.position.x, 3);
        Time.timeScale = 0;
        Play.Frames(5);
        follow.isFixed = false;
        Play.Frames(5);
        Assert.Equal(hook.x + 8.1f, follow.transform.position.x, 3);
        Time.timeScale = 1;
        follow.isSmooth = false;
        Play.Frames(1);
        Assert.Equal(hook.x, follow.transform.position.x, 3);
    }

    [Fact]
    public void TheRopeGrowsTowardItsTargetAndShrinksOnItsRope()
    {
        Play.Load(2);
        SetScaleRope rope = Play.Get<SetScaleRope>();
        // After 50 frames the rope toward (10,10,10) has scale z 2 and yaw 45, since x equals z.
        // Moving Rope to (5,10,5) brings the scale down to 1.5 within 25 frames.
        rope.Target.transform.position = new Vector3(10, 10, 10);
        Play.Frames(50);
        Assert.Equal(2, rope.transform.localScale.z, 3);
        Assert.Equal(45, rope.transform.eulerAngles.y, 3);
        rope.Rope.transform.position = new Vector3(5, 10, 5);
        Play.Frames(25);
        Assert.Equal(1.5f, rope.transform.localScale.z, 3);
    }

    [Fact]
    public void SetPosLiftsItsObjectOnStageOne()
    {
        // On stage 1 the deck is lifted to y 30, and re-enabling it lifts it to 40; on stage 2 it
        // stays at 0.
        Play.Load(1, ("ChosenLevel", 1));
        GameObject deck = Play.Find("bridgeDeck");
        Play.Frames(1);
        Assert.Equal(30, deck.transform.position.y);
        deck.SetActive(false);
        deck.SetActive(true);
        Assert.Equal(40, deck.transform.position.y);
        Play.Load(1, ("ChosenLevel", 2));
        Play.Frames(1);
        Assert.Equal(0, Play.Find("bridgeDeck").transform.position.y);
    }

    [Fact]
    public void TrackPosSliderAndWorldLabelFollowTheirObjects()
    {
        Play.Load(1, ("ChosenLevel", 5));
        Play.Frames(1);
        Transform marker = Play.Find("hookMarker").transform;
        // While the hook is lowered, the marker stays 5 above it and keeps z at 15.
        Play.Hold("VerticalTAA", -1, 30);
        Assert.Equal(Play.Get<TowerCraneControl>().hook.transform.position.y + 5, marker.position.y, 3);
        Assert.Equal(15, marker.position.z);

        TractorSlider tractorSlider = Play.Get<TractorSlider>();
        Slider slider = tractorSlider.GetComponent<Slider>();
        // The slider is reset to 0 each frame unless SetPressedState(true) holds it.
        slider.value = 0.7f;
        Play.Frames(1);
        Assert.Equal(0, slider.value);
        tractorSlider.SetPressedState(true);
        slider.value = 0.7f;
        Play.Frames(1);
        Assert.Equal(0.7f, slider.value);

        Transform label = Play.Find("worldLabel").transform;
        // With the camera 10 along +x and 3 above, the label turns to yaw 90 but keeps pitch 0, so
        // it rotates only about the vertical axis.
        Camera.main.transform.position = label.position + new Vector3(10, 3, 0);
        Play.Frames(1);
        Assert.Equal(90, label.eulerAngles.y, 2);
        Assert.Equal(0, label.eulerAngles.x, 2);
    }
}
