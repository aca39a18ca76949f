using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuStartTests : EngineTest
{
    public MenuStartTests()
    {
        Host.RegisterScenes();
    }

    private static void Start(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineLoop.Run(2f);
    }

    [Fact]
    public void FirstRunShowsTheComicOnceThenTheMenuAndATapOnStartSkipsTheWait()
    {
        Start(Scenes.Start);
        Assert.True(Scenes.IsLoaded(Scenes.Comic));

        Host.Click(Host.Find("Comic/Tap"));
        EngineLoop.Step();
        Assert.True(Scenes.IsLoaded(Scenes.MainMenu));

        EngineLoop.Reset();
        SceneManager.LoadScene(Scenes.Start);
        EngineLoop.Step();
        Host.Click(Host.Find("Start"));
        EngineLoop.Step();
        Assert.True(Scenes.IsLoaded(Scenes.MainMenu));
    }

    [Fact]
    public void MenuOpensTitleThenLevelSelectAndBackAsksBeforeQuitting()
    {
        Start(Scenes.MainMenu);
        ScreenMgrMenu mgr = ScreenMgrMenu.Instance;
        Assert.True(mgr.IsOnTop(mgr.ScrTitle));
        Assert.NotNull(ProfileLoader.Instance.Active);
        GameObject[] locks = { Host.Find("Canvas/Overlays/Shop/Lock"), Host.Find("Canvas/Overlays/Defense/Lock") };
        Assert.DoesNotContain(locks, l => l.activeInHierarchy);

        Host.Click(Host.Find("Canvas/ScrTitle/Tap"));
        Assert.True(mgr.IsOnTop(mgr.ScrLevelSelect));
        Assert.All(locks, l => Assert.True(l.activeInHierarchy));

        Host.Execute("back");
        Assert.True(mgr.IsOnTop(mgr.ScrTitle));
        Host.Execute("back");
        Assert.True(mgr.IsOnTop(mgr.ScrAreYouSure));
        Assert.True(mgr.IsOpened(mgr.ScrTitle));

        Host.Click(Host.Find("Canvas/ScrAreYouSure/Back"));
        Assert.True(mgr.IsOnTop(mgr.ScrTitle));
        Assert.False(EngineLoop.QuitRequested);

        mgr.Pop();
        Assert.True(mgr.IsOnTop(mgr.ScrAreYouSure));
        Host.Click(Host.Find("Canvas/ScrAreYouSure/Next"));
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void MapOpensRightAfterTheTitleWhenAskedAndItsComicButtonReplaysTheComic()
    {
        ScreenMgrMenu mgr = StoryTests.Map(p => p.StoryShown.Value = 0);
        Assert.True(mgr.IsOpened(mgr.ScrLevelSelect));
        Assert.False(PrivevioLoader.OpenMap);

        Host.Execute("click Canvas/Overlays/Comic");
        EngineLoop.Step();
        Assert.True(Scenes.IsLoaded(Scenes.Comic));
    }
}
