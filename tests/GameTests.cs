using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void StageSetupFollowsTheSavedStage()
    {
        Play.Load(1);
        GameManager gm = GameManager.Instance;
        Assert.Equal("CLEAR THE TERRAIN", gm.missText.text);
        Assert.True(gm.Traktor[0].activeSelf && gm.Rocs.activeSelf && gm.stonePadlock.activeSelf);
        Assert.False(gm.Trucks.activeSelf || gm.cube.activeSelf || gm.timerPadloc.activeSelf);
        Assert.False(gm.isTimer || gm.GetComponent<LevelGenerator>().enabled);

        Play.Load(1, ("ChosenLevel", 4), ("tractorId", 1));
        gm = GameManager.Instance;
        Play.Frames(1);
        Assert.Equal(GameManager.GameState.Play, gm.gameState);
        Assert.Equal("GO TO THE POINT", gm.missText.text);
        Assert.Equal("Load", gm.Trucks.tag);
        Assert.Equal(gm.scladPoint.transform.position.x, gm.cube.transform.position.x);
        Assert.True(gm.screenTruck.activeSelf && gm.TruckCanvas.activeSelf && gm.parking.activeSelf && gm.isTimer);
    }
}
