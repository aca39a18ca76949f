using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests : EngineTest
{
    private const string Map = "Canvas/ScrLevelSelect/Map/";

    public MapTests()
    {
        Host.RegisterScenes();
        PrivevioLoader.OpenMap = true;
    }

    private static void Start()
    {
        SceneManager.LoadScene(Scenes.MainMenu);
        EngineLoop.Run(2f);
    }

    private static LevelButton Dot(int level)
    {
        return ScreenMgrMenu.Instance.ScrLevelSelect.GetButton(level);
    }

    [Fact]
    public void LockedLevelDoesNothingAndUnlockedOneStartsGameplay()
    {
        Start();
        Host.Execute("click " + Map + "Level01");
        Assert.True(Scenes.IsLoaded(Scenes.MainMenu));
        Assert.False(GameplaySceneArgs.Exists);

        // A double tap: the second comes before the scene loads.
        Host.Find(Map + "Level00").GetComponent<Button>().OnPointerClick(null);
        Host.Find(Map + "Level00").GetComponent<Button>().OnPointerClick(null);
        Assert.Single(Object.FindObjectsOfType<Transform>(true), t => t.name == "_SceneArgs");
        GameplaySceneArgs args = GameplaySceneArgs.Get();
        Assert.Equal((0, 0, false), (args.Level, args.ProfileId, args.Endless));
        EngineLoop.Step();
        Assert.True(Scenes.IsLoaded(Scenes.Gameplay));
    }

    [Fact]
    public void StarsChestsAndFogFollowTheProfile()
    {
        Profile p = new Profile(0);
        p.LevelUnlocked.Value = 3;
        p.Stars[1].Value = StarsHelper.EncodeStars(true, false, true);
        p.SetReward(2, new LevelReward(2, 50, -1));
        p.Save();
        Start();

        Assert.Contains(Map + "Level01/Star2: gray\n" + Map + "Level01/Star3: yellow", Host.Show());
        Assert.True(Dot(3).Unlocked && !Dot(4).Unlocked);
        Assert.True(Dot(2).HasReward && !Dot(1).HasReward);
        Assert.Equal("2/180", Host.Find("Canvas/Overlays/Stars/Label").GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal(600f / 9300f, ((RectTransform)Host.Find(Map + "Fog").transform).anchorMin.y, 4);
    }

    [Fact]
    public void DebugSliderUnlocksAndSlotsSaveLoadAndReset()
    {
        StoryTests.Map(p => p.StoryShown.Value = 0);
        Host.Execute("click Canvas/Overlays/Debug");
        Host.Execute("slide Canvas/ScrDebug/LevelUnlocked/Slider 5");
        Assert.True(Dot(5).Unlocked && Host.Find(Map + "Level05/Star1").activeSelf);

        Host.Execute("click Canvas/ScrDebug/Save1");
        Host.Execute("slide Canvas/ScrDebug/LevelUnlocked/Slider 2");
        Assert.False(Dot(3).Unlocked);
        Host.Execute("click Canvas/ScrDebug/Load1");
        EngineLoop.Run(2f);
        Assert.Equal(5, ProfileLoader.Instance.Active.LevelUnlocked.Value);

        ScreenMgrMenu.Instance.Push(ScreenMgrMenu.Instance.ScrDebug);
        Host.Execute("click Canvas/ScrDebug/Reset1");
        Host.Execute("click Canvas/ScrDebug/Load1");
        EngineLoop.Run(2f);
        Assert.Equal(0, ProfileLoader.Instance.Active.LevelUnlocked.Value);
    }

    [Fact]
    public void ResetAllBringsBackTheDefaultSettingsAndEmptiesTheMines()
    {
        StoryTests.Map(p => { p.LevelUnlocked.Value = p.StoryShown.Value = 11; });
        SettingsLoader.Instance.Active.SoundVolume.Value = 40;
        SettingsLoader.Instance.Active.Save();
        EngineLoop.Run(10f);
        Assert.True(Host.Find("Canvas/Overlays/Notify/Badge").activeSelf);

        Host.Execute("click Canvas/Overlays/Debug");
        Host.Execute("click Canvas/ScrDebug/ResetAll");
        EngineLoop.Run(2f);
        Assert.Equal(1f, DarkTonic.MasterAudio.MasterAudio.MasterVolumeLevel);
        Assert.False(Host.Find("Canvas/Overlays/Notify/Badge").activeSelf);
        ProfileLoader.Instance.Active.LevelUnlocked.Value = 11;
        EngineLoop.Step();
        Assert.Equal(0, CollectGoldMgr.Instance.GetMine(0).AccumulatedGold);
    }
}
