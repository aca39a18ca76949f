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
    /// The debug options screen.
    /// </summary>
    public ScreenDebug ScrDebug;

    /// <summary>
    /// The screen that offers more gold.
    /// </summary>
    public ScreenBase ScrMoreGold;

    /// <summary>
    /// The in-level tutorial screen.
    /// </summary>
    public ScreenBase ScrTutorial;

    /// <summary>
    /// Starts the level after the others subscribed in their Start: the settings, the profile, endless and the level
    /// named by <see cref="GameplaySceneArgs"/> (it destroys itself after start), else the level last played or 0.
    /// </summary>
    private void Start()
    {
        GameplaySceneArgs args = GameplaySceneArgs.Exists ? GameplaySceneArgs.Get() : null;
        GlobalBehaviour<SettingsLoader>.Instance.Load();
        GlobalBehaviour<ProfileLoader>.Instance.Load(args != null ? Mathf.Max(args.ProfileId, 0) : 0);
        GlobalBehaviour<PlayerState>.Instance.Endless = args != null && args.Endless;
        GlobalBehaviour<LevelMgr>.Instance.Level = args != null && args.Level >= 0 ? args.Level : Mathf.Max(LevelMgr.LevelLastPlayed, 0);
    }
}
