using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests : EngineTest
{
    /// <summary>
    /// Saves the profile as set up, then starts the menu on the map.
    /// </summary>
    internal static ScreenMgrMenu Map(Action<Profile> setup)
    {
        Host.RegisterScenes();
        Profile saved = new Profile(0);
        saved.Load();
        setup(saved);
        saved.Save();
        PrivevioLoader.OpenMap = true;
        SceneManager.LoadScene(Scenes.MainMenu);
        EngineLoop.Run(2f);
        return ScreenMgrMenu.Instance;
    }

    [Fact]
    public void FirstStoryShowsOnceAndFlipsToItsEnd()
    {
        ScreenMgrMenu mgr = Map(p => { });
        Assert.True(mgr.IsOnTop(mgr.ScrStory));
        TMP_Text text = Host.Find("Canvas/ScrStory/Text").GetComponent<TMP_Text>();
        Assert.True(text.GetComponent<RollingTextFade>().IsRolling);
        Host.Execute("click Canvas/ScrStory/Page");
        Assert.StartsWith("The aliens", text.text);
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Run(3f);
            Host.Execute("click Canvas/ScrStory/Page");
        }
        Assert.StartsWith("Swipe", text.text);
        Assert.True(mgr.IsOnTop(mgr.ScrLevelSelect));

        mgr = Map(p => { });
        Assert.True(mgr.IsOnTop(mgr.ScrLevelSelect));
    }

    [Fact]
    public void RewardThenShopTutorialsEndWithTheirScreensOnce()
    {
        LevelMgr.LevelLastPlayed = 0;
        ScreenMgrMenu mgr = Map(p => { p.LevelUnlocked.Value = 1; p.StoryShown.Value = 1; p.SetReward(0, new LevelReward(0, 50, 0)); });
        Assert.IsType<TutGetReward>(mgr.ScrTutorial.TutorialCurrent);
        Host.Execute("click Canvas/ScrTutorial/Root/Level00");
        Host.Execute("click Canvas/ScrReward/Back");
        Assert.True(mgr.IsOnTop(mgr.ScrLevelSelect));
        Host.Find("Canvas/ScrLevelSelect/Map/Level00");

        LevelMgr.LevelLastPlayed = 2;
        for (int i = 0; i < 2; i++)
        {
            mgr = Map(p => { p.LevelUnlocked.Value = 3; p.SpellsUnlocked[0].Value = true; });
            Assert.Equal(i == 0, mgr.IsOnTop(mgr.ScrTutorial) && mgr.ScrTutorial.TutorialCurrent is TutOpenShop);
            Host.Execute("click Canvas/Overlays/Shop");
            Host.Execute("back");
            Assert.True(mgr.IsOnTop(mgr.ScrLevelSelect));
        }
    }

    [Fact]
    public void BackOnAMenuTutorialLeavesTheMapOpenWhenItsScreenCloses()
    {
        LevelMgr.LevelLastPlayed = 2;
        ScreenMgrMenu mgr = Map(p => { p.LevelUnlocked.Value = 3; p.SpellsUnlocked[0].Value = true; });
        Assert.IsType<TutOpenShop>(mgr.ScrTutorial.TutorialCurrent);
        Host.Execute("back");
        Host.Execute("click Canvas/Overlays/Shop");
        Host.Execute("back");
        Assert.StartsWith("Screens: ScrTitle < ScrLevelSelect\n", Host.Show().Split('\n', 2)[1]);
    }

    [Theory]
    [InlineData(3, 4, false, typeof(TutOpenDefense))]
    [InlineData(10, 11, false, typeof(TutMine))]
    [InlineData(2, 4, false, null)]
    public void TutorialStartsOnlyAtItsLevelStepAndOnce(int last, int unlocked, bool shown, Type tutorial)
    {
        LevelMgr.LevelLastPlayed = last;
        ScreenMgrMenu mgr = Map(p => { p.LevelUnlocked.Value = p.StoryShown.Value = unlocked; p.TutOpenDefense.Value = shown; });
        Assert.Equal(tutorial, mgr.IsOnTop(mgr.ScrTutorial) ? mgr.ScrTutorial.TutorialCurrent.GetType() : null);
    }
}
