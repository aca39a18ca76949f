/// <summary>
/// The screen shown when a level ends, won or lost.
/// </summary>
public class ScreenCompleted : ScreenMenuBase
{
    private bool won;

    /// <summary>
    /// Sets whether the level ended won. Call before the screen opens.
    /// </summary>
    public void SetWon(bool value)
    {
        this.won = value;
    }

    /// <summary>
    /// Tells whether the screen shows a won level.
    /// </summary>
    public bool IsWon()
    {
        return this.won;
    }

    /// <summary>
    /// Returns to the map of the menu. Called by the screen's button.
    /// </summary>
    public void OpenMap()
    {
        PrivevioLoader.OpenMap = true;
        PrivevioLoader.LoadScene(Scenes.MainMenu);
    }
}
