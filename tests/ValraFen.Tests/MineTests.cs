using UnityEngine;
using Xunit;

public class MineTests : EngineTest
{
    [Fact]
    public void MineUnlockedByLevelFillsAndItsGoldCollectsOnce()
    {
        LevelMgr.LevelLastPlayed = -1;
        StoryTests.Map(p => { p.LevelUnlocked.Value = p.StoryShown.Value = 11; });
        EngineLoop.Run(36f);
        CollectGoldMgr mines = CollectGoldMgr.Instance;
        int gold = mines.GetMine(0).AccumulatedGold;
        Assert.True(gold >= 10);
        Assert.Equal(0, mines.GetMine(1).AccumulatedGold);
        Assert.False(mines.GetMineButton(1).gameObject.activeSelf);

        Host.Execute("click Canvas/ScrLevelSelect/Mine0/Button");
        Assert.Equal(gold, ProfileLoader.Instance.Active.Gold.Value);
        Assert.Equal(0, mines.GetMine(0).AccumulatedGold);
        Assert.True(PlayerPrefs.GetFloat("GoldMine0") < 1f);
    }
}
