using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ConsoleTests : EngineTest
{
    private static string[] Entries(ScreenConsole console)
    {
        return console.GetComponentsInChildren<ConsoleMsgWidget>().Select(w => w.transform.Find("Icon/Letter").GetComponent<Text>().text + " " + w.transform.Find("Text").GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void WarningsAndErrorsInALevelOpenTheConsoleListingThem()
    {
        Host.RegisterScenes();
        SceneManager.LoadScene(Scenes.Gameplay);
        EngineLoop.Run(0.5f);
        ScreenMgrGame mgr = ScreenMgrGame.Instance;

        Debug.Log("info is not listed");
        EngineLoop.Step();
        Assert.False(mgr.IsOpened(mgr.ScrConsole));

        Debug.LogWarning("low ammo");
        Debug.LogError("no mage");
        EngineLoop.Step();
        Assert.True(mgr.IsOnTop(mgr.ScrConsole));
        Assert.Equal(new[] { "W low ammo", "E no mage" }, Entries(mgr.ScrConsole));

        Host.Execute("click Canvas/ScrConsole/List/Msg(Clone)");
        Text stack = Host.Find("Canvas/ScrConsole/List/Msg(Clone)/Stack").GetComponent<Text>();
        Assert.True(stack.enabled && stack.text.Length > 0);

        Debug.LogException(new System.InvalidOperationException("bad"));
        EngineLoop.Step();
        Assert.Equal(3, Entries(mgr.ScrConsole).Length);

        Host.Execute("click Canvas/ScrConsole/Close");
        Assert.False(mgr.IsOpened(mgr.ScrConsole));
    }
}
