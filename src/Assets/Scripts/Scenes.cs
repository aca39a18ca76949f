using UnityEngine.SceneManagement;

/// <summary>
/// The scene names of the game.
/// </summary>
public static class Scenes
{
    public const string Start = "Start";
    public const string Comic = "Comic";
    public const string MainMenu = "MainMenu";
    public const string Gameplay = "Gameplay";
    public const string CsvTest = "CsvTest";

    /// <summary>
    /// Gets whether a scene is the active one.
    /// </summary>
    /// <param name="scene">A scene name.</param>
    public static bool IsLoaded(string scene)
    {
        return SceneManager.GetActiveScene().name == scene;
    }

    /// <summary>
    /// Loads the active scene again.
    /// </summary>
    public static void Reload()
    {
        PrivevioLoader.LoadScene(SceneManager.GetActiveScene().name);
    }
}
