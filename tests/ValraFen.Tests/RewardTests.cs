using PlatformServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RewardTests : EngineTest
{
    private readonly ScreenMgrMenu mgr;
    private readonly Profile profile;

    public RewardTests()
    {
        Host.RegisterScenes();
        SceneManager.LoadScene(Scenes.MainMenu);
        EngineLoop.Run(1f);
        this.mgr = ScreenMgrMenu.Instance;
        this.profile = ProfileLoader.Instance.Active;
        this.profile.SetReward(0, new LevelReward(0, 120, 0));
        this.profile.StoryShown.Value = 0;
        Host.Click(Host.Find("Canvas/ScrTitle/Tap"));
    }

    private void Open(int spellId)
    {
        this.mgr.ScrReward.SetMagic(spellId);
        Host.Click(Host.Find("Canvas/ScrLevelSelect/Map/Level00"));
    }

    [Fact]
    public void ChestGoldCountsInOnceAndTheAdGivesItAgain()
    {
        this.Open(-1);
        Assert.False(this.profile.HasReward(0));
        EngineLoop.Run(4f);
        Assert.Equal(120, this.profile.Gold.Value);

        Host.Click(Host.Find("Canvas/ScrReward/RewardAd"));
        Assert.True(this.mgr.IsOnTop(this.mgr.ScrRewardAd));
        EngineLoop.Run(5f);
        Assert.True(this.mgr.IsOnTop(this.mgr.ScrReward));
        Assert.Equal(240, this.profile.Gold.Value);

        Host.Click(Host.Find("Canvas/ScrReward/Back"));
        EngineLoop.Run(1f);
        Assert.Equal(240, this.profile.Gold.Value);
        Assert.False(new Profile(0).HasReward(0));
    }

    [Fact]
    public void AdFreeDoublesTheChestGoldWithItsX2Effect()
    {
        int errors = 0;
        Application.LogCallback count = (text, stack, type) => errors += type == LogType.Log || type == LogType.Warning ? 0 : 1;
        Application.logMessageReceived += count;
        SettingsLoader.Instance.Active.AdFree.Value = true;
        this.Open(-1);
        EngineLoop.Run(4f);
        Application.logMessageReceived -= count;
        Assert.Equal((240, 0), (this.profile.Gold.Value, errors));
    }

    [Fact]
    public void AbortedAdGivesNothingAndSpellChargesStopAtTheirCap()
    {
        int max = SpellBook.CalcMaxCharges(0);
        this.profile.SpellCharges[0].Value = max - 1;
        AdService.WatchToEnd = false;
        try
        {
            this.Open(0);
            EngineLoop.Run(1f);
            Host.Click(Host.Find("Canvas/ScrReward/RewardAd"));
            EngineLoop.Run(5f);
        }
        finally
        {
            AdService.WatchToEnd = true;
        }
        Assert.Equal(120, this.profile.Gold.Value);
        Assert.Equal(max, this.profile.SpellCharges[0].Value);
    }
}
