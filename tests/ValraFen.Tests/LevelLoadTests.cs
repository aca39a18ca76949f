using System.Linq;
using UnityEngine;
using Xunit;

public class LevelLoadTests : LevelTest
{
    [Fact]
    public void LoadingALevelGivesItsWavesUnitsSeparatorsAndHealth()
    {
        // Level 9: 3 aliens and a dwarf, then 4 aliens, a dwarf and a mini boss (hp 3 + bonus 3).
        Play(9);
        Assert.Equal(9, Level.Level);
        Assert.Equal(2, Level.WavesCount);
        Assert.Equal(10, Level.UnitsCount);
        Assert.Equal(2, Level.FriendCount);
        Assert.Equal(new[] { 0.4f }, Level.WaveSeparators);
        Assert.Equal((9f + 12f + 6f) * 1.05f, Level.HealthSum, 3);
        Assert.Equal("Forest", Level.Theme.name);
        Assert.NotNull(Host.Find("Level/Background").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void ObstaclesLandOnTheSamePlacesOnlyUpToTheBarrierColumn()
    {
        Play(35);
        Vector3[] placed = Object.FindObjectsOfType<Obstacle>().Select(o => o.transform.position).ToArray();
        Assert.Equal(3, placed.Length);

        Play(35);
        Assert.Equal(placed, Object.FindObjectsOfType<Obstacle>().Select(o => o.transform.position).ToArray());

        RailsMgr rails = RailsMgr.Instance;
        ObstacleMgr.Instance.RecycleAll();
        ObstacleMgr.Instance.Init(new System.Random(1));
        ObstacleMgr.Instance.SpawnRandom(30, 0);
        float lastX = rails.Columns[rails.BarrierMaxColumn - 1];
        Assert.All(Object.FindObjectsOfType<Obstacle>(), o => Assert.True(o.transform.position.x >= lastX - 0.01f));
    }

    [Fact]
    public void CameraShakeMovesTheCameraAndBringsItBack()
    {
        Play(0);
        Vector3 rest = Camera.main.transform.position;
        Host.Execute("call CameraShake context");
        EngineLoop.Step();
        Assert.NotEqual(rest, Camera.main.transform.position);
        EngineLoop.Run(2f);
        Assert.Equal(rest, Camera.main.transform.position);
    }
}
