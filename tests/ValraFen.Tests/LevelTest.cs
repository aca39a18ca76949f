using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Tests played in the Gameplay scene, started on a level as the map starts it.
/// </summary>
public abstract class LevelTest : EngineTest
{
    protected LevelTest()
    {
        Host.RegisterScenes();
    }

    protected static LevelMgr Level
    {
        get { return LevelMgr.Instance; }
    }

    protected static void Play(int level)
    {
        GameplaySceneArgs.Create().Level = level;
        SceneManager.LoadScene(Scenes.Gameplay);
        EngineLoop.Step();
        EngineLoop.Step();
    }
}
