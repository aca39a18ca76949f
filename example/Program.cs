using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, loads the first one and plays the player's input line by line.
/// Usage: ValraFen.Example [SCENE [LEVEL]]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.RegisterScenes();
        if (args.Length > 1)
        {
            // The Gameplay scene started alone on a level, as if picked on the map.
            GameplaySceneArgs.Create().Level = int.Parse(args[1]);
        }
        SceneManager.LoadScene(args.Length > 0 ? args[0] : Scenes.Start);
        EngineLoop.Step();

        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Host.Execute(line))
            {
                break;
            }
        }
        // The player quits: Unity destroys every object, which gets OnDisable and OnDestroy.
        EngineLoop.Reset();
    }
}
