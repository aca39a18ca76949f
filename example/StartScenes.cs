using UnityEngine;

/// <summary>
/// The Start scene (VersionChecker) and the Comic scene.
/// </summary>
public static class StartScenes
{
    public static void BuildStart()
    {
        GameObject message = Build.Go("Message", null);
        Build.Add<VersionChecker>("Start", null, "MessageRoot", message, "Message", Build.Label("Text", message.transform));
        message.SetActive(false);
    }

    public static void BuildComic()
    {
        Comic comic = Build.Add<Comic>("Comic", null);
        Build.Button("Tap", comic.transform, comic.Skip);
    }
}
