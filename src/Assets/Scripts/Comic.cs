using System.Collections;

using UnityEngine;

/// <summary>
/// The intro comic. Marks itself seen and goes on to the main menu on a tap or at its end.
/// </summary>
public class Comic : MonoBehaviour
{
    /// <summary>
    /// The PlayerPrefs key.
    /// </summary>
    private const string key = "ComicSeen";

    /// <summary>
    /// The length of the comic in seconds.
    /// </summary>
    [SerializeField]
    private float Duration = 5f;

    /// <summary>
    /// Whether leaving was started.
    /// </summary>
    private bool leaving;

    /// <summary>
    /// Gets whether the comic was already watched.
    /// </summary>
    public static bool Seen
    {
        get
        {
            return PlayerPrefs.GetInt(key, 0) == 1;
        }

        private set
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Marks the comic seen and loads the main menu; called by the scene's button on a tap.
    /// </summary>
    public void Skip()
    {
        if (this.leaving)
        {
            return;
        }

        this.leaving = true;
        Seen = true;
        PrivevioLoader.LoadScene(Scenes.MainMenu);
    }

    /// <summary>
    /// Starts the comic.
    /// </summary>
    private void Start()
    {
        this.StartCoroutine(this.Play());
    }

    /// <summary>
    /// Waits for the comic's end.
    /// </summary>
    /// <returns>Yield the wait.</returns>
    private IEnumerator Play()
    {
        yield return new WaitForSeconds(this.Duration);

        this.Skip();
    }
}
