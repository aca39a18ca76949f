using UnityEngine;
using Xunit;

public class LevelEndTests : LevelTest
{
    private static Profile Complete(int saved, int bullets)
    {
        for (int i = 0; i < saved; i++)
        {
            PlayerScore.Instance.SurvivorSaved();
        }
        PlayerScore.Instance.BulletsShot = bullets;
        PlayerState.Instance.LevelCompleted();
        return ProfileLoader.Instance.Active;
    }

    [Fact]
    public void ACompletedLevelKeepsItsBestStarsAndUnlocksTheNextLevelAndItsRewardOnce()
    {
        Play(0);
        Profile profile = Complete(2, 15);
        Assert.Equal(StarsHelper.EncodeStars(true, true, true), profile.Stars[0].Value);
        Assert.Equal(1, profile.LevelUnlocked.Value);
        Assert.Equal(50, profile.GetReward(0).Gold);
        ScreenMgrGame screens = ScreenMgrGame.Instance;
        Assert.True(screens.IsOnTop(screens.ScrCompleted));
        EngineLoop.Run(2f);
        Assert.True(Host.Find("Canvas/ScrCompleted/Stars/Star3").activeSelf);
        Assert.True(Host.Find("Hero0").GetComponent<Animator>().GetBool("won"));

        profile.SetReward(0, null);
        profile.Save();
        Host.Click(Host.Find("Canvas/ScrCompleted/Restart"));
        EngineLoop.Step();
        Assert.Equal(0, LevelMgr.Instance.Level);
        profile = Complete(1, 16);
        Assert.Equal(StarsHelper.EncodeStars(true, true, true), profile.Stars[0].Value);
        Assert.Equal(1, profile.LevelUnlocked.Value);
        Assert.False(profile.HasReward(0));

        Host.Click(Host.Find("Canvas/ScrCompleted/Next"));
        EngineLoop.Run(1f);
        Assert.True(ScreenMgrMenu.Instance.IsOpened(ScreenMgrMenu.Instance.ScrLevelSelect));
    }

    [Fact]
    public void ALostLevelUnlocksNothingAndKeepsWhatWasBoughtInIt()
    {
        Play(0);
        ProfileLoader.Instance.Active.SpellCharges[0].Value = 1;
        PlayerState.Instance.LevelLost();
        Profile profile = new Profile(0);
        profile.Load();
        Assert.Equal(1, profile.SpellCharges[0].Value);
        Assert.Equal(0, profile.LevelUnlocked.Value);
        Assert.Equal(0, profile.Stars[0].Value);
        Assert.False(profile.HasReward(0));
        Assert.False(((ScreenCompleted)ScreenMgrGame.Instance.ScrCompleted).IsWon());
        Assert.Equal("Level lost", Host.Find("Canvas/ScrCompleted/Label").GetComponent<TMPro.TMP_Text>().text);
    }
}
