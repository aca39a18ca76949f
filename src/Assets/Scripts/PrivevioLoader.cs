using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes.
/// </summary>
public static class PrivevioLoader
{
    /// <summary>
    /// The main menu opens the map (Level Select) right after the title, then resets it.
    /// </summary>
    public static bool OpenMap;

    /// <summary>
    /// Loads a scene by name.
    /// </summary>
    /// <param name="scene">A scene name, see <see cref="Scenes"/>.</param>
    public static void LoadScene(string scene)
    {
        Debug.LogFormat("Loading scene {0}", scene);
        SceneManager.LoadScene(scene);
    }
}
