using TMPro;
using UnityEngine;

/// <summary>
/// The screen shown when a level ends, won or lost, with the stars gained; its window's Next returns to the map, Restart replays.
/// </summary>
public class ScreenCompleted : ScreenMenuBase
{
    [SerializeField]
    private TextMeshProUGUI LabelRef = null;

    [SerializeField]
    private StarsController StarsRef = null;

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

    private void Awake()
    {
        this.WindowRef.OnNextClicked += this.OpenMap;
        this.WindowRef.OnRestartClicked += this.Retry;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        this.LabelRef.text = this.won ? "Level completed" : "Level lost";
        this.StarsRef.Show(0, this.won ? StarsHelper.GetStarsCurrent() : 0, null);
    }

    /// <summary>
    /// Returns to the map of the menu.
    /// </summary>
    public void OpenMap()
    {
        PrivevioLoader.OpenMap = true;
        PrivevioLoader.LoadScene(Scenes.MainMenu);
    }

    /// <summary>
    /// Plays the level again.
    /// </summary>
    public void Retry()
    {
        GameplaySceneArgs args = GameplaySceneArgs.Create();
        args.Level = GlobalBehaviour<LevelMgr>.Instance.Level;
        args.ProfileId = 0;
        args.Endless = GlobalBehaviour<PlayerState>.Instance.Endless;
        PrivevioLoader.LoadScene(Scenes.Gameplay);
    }
}
