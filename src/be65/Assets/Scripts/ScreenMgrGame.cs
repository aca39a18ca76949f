using UnityEngine;

/// <summary>
/// A manager of the screens of the game scene.
/// </summary>
public class ScreenMgrGame : ScreenMgr<ScreenMgrGame>
{
    /// <summary>
    /// The level completed screen.
    /// </summary>
    [Header("Screens Game")]
    public ScreenBase ScrCompleted;

    /// <summary>
    /// The debug console screen.
    /// </summary>
    public ScreenConsole ScrConsole;

    /// <summary>
    /// The screen that offers more gold.
    /// </summary>
    public ScreenBase ScrMoreGold;

    /// <summary>
    /// The in-level tutorial screen.
    /// </summary>
    public ScreenBase ScrTutorial;
}
