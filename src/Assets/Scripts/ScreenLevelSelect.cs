using System.Collections;

using UnityEngine;

/// <summary>
/// The map of levels: scrolls to the highest unlocked level when it opens.
/// </summary>
public class ScreenLevelSelect : ScreenMenuBase
{
    #region Fields

    /// <summary>
    /// Fired when the scroll to the highest unlocked level ends after opening.
    /// </summary>
    public event GameEvent OnScrollEnded;

    [SerializeField]
    private Dots DotsRef = null;

    [SerializeField]
    private RectTransform ContentRef = null;

    [SerializeField]
    private float scrollTime = 0.5f;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Starts the scroll to the highest unlocked level.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        this.StartCoroutine(this.ScrollToUnlocked());
    }

    /// <summary>
    /// Gets the map button of a level.
    /// </summary>
    public LevelButton GetButton(int level)
    {
        return this.DotsRef.GetDot(level);
    }

    /// <summary>
    /// Starts a level in the Gameplay scene.
    /// </summary>
    public void LoadLevel(int level)
    {
        GameplaySceneArgs args = GameplaySceneArgs.Create();
        args.Level = level;
        args.ProfileId = 0; // The active profile is slot 0 (ScreenMgrMenu.Start).
        args.Endless = false;

        PrivevioLoader.LoadScene(Scenes.Gameplay);
    }

    /// <summary>
    /// Sets the unlocked level (a debug slider) and refreshes the map.
    /// </summary>
    public void Slider_ValueChanged(float value)
    {
        GlobalBehaviour<ProfileLoader>.Instance.Active.LevelUnlocked.Value = (int)value;

        // Dots takes the unlocked levels when enabled.
        this.DotsRef.enabled = false;
        this.DotsRef.enabled = true;
        this.DotsRef.RefreshStars();
        this.DotsRef.RefreshGlow();
    }

    private IEnumerator ScrollToUnlocked()
    {
        int level = GlobalBehaviour<ProfileLoader>.Instance.Active.LevelUnlocked.Value;
        level = Mathf.Clamp(level, 0, LevelMgr.LevelMax - 1);

        Vector2 from = this.ContentRef.anchoredPosition;
        Vector2 to = new Vector2(from.x, -this.DotsRef.GetDotPosPx(level).y);
        for (float t = 0f; t < this.scrollTime; t += Time.unscaledDeltaTime)
        {
            this.ContentRef.anchoredPosition = Vector2.Lerp(from, to, t / this.scrollTime);
            yield return null;
        }

        this.ContentRef.anchoredPosition = to;

        if (this.OnScrollEnded != null)
        {
            this.OnScrollEnded();
        }
    }

    #endregion Methods
}
