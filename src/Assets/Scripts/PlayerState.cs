using UnityEngine;

/// The state of the level being played: input allowed, endless mode, won or lost.
public class PlayerState : GlobalBehaviour<PlayerState>, IGlobal
{
    [SerializeField]
    private MapData MapDataRef;

    private bool endless;
    private bool ended;

    public event GameEvent<bool> EndlessChanged;

    public bool Inited { get; set; }

    public bool InputAllowed
    {
        get { return !ended; }
    }

    public bool DraggingAllowed
    {
        get { return InputAllowed; }
    }

    public bool Endless
    {
        get { return endless; }
        set
        {
            endless = value;
            if (EndlessChanged != null) EndlessChanged(endless);
        }
    }

    void Awake()
    {
        InitInstance();
    }

    protected override void InitSelf()
    {
        base.InitSelf();
        GlobalBehaviour<LevelMgr>.Instance.OnLevelChanged += LevelMgr_OnLevelChanged;
    }

    void LevelMgr_OnLevelChanged(int level)
    {
        ended = false;
    }

    public void LevelCompleted()
    {
        if (ended)
            return;
        ended = true;

        var profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        int level = GlobalBehaviour<LevelMgr>.Instance.Level;

        int stars = StarsHelper.GetStarsCurrent();
        if (Profile.CountStars(stars) > Profile.CountStars(profile.Stars[level].Value))
        {
            profile.Stars[level].Value = stars;
        }

        // the first completion unlocks the next level and sets the level's reward
        if (profile.LevelUnlocked.Value <= level)
        {
            profile.LevelUnlocked.Value = Mathf.Min(level + 1, LevelMgr.LevelMax);
            // the level that shows a spell on the map gives it
            profile.SpellsUnlocked[SpellBook.FireballId].Value |= MapDataRef.ContainsFireball(level);
            profile.SpellsUnlocked[SpellBook.LightningId].Value |= MapDataRef.ContainsLightning(level);
            profile.SpellsUnlocked[SpellBook.BlizzardId].Value |= MapDataRef.ContainsBlizzard(level);
            int gold = MapDataRef.GetGold(level);
            if (gold > 0 && !profile.HasReward(level))
            {
                profile.SetReward(level, new LevelReward(level, gold, -1));
            }
        }
        profile.Save();

        OpenCompleted(true);
    }

    public void LevelLost()
    {
        if (ended)
            return;
        ended = true;
        GlobalBehaviour<ProfileLoader>.Instance.Active.Save();
        OpenCompleted(false);
    }

    void OpenCompleted(bool won)
    {
        var screens = GlobalBehaviour<ScreenMgrGame>.Instance;
        (screens.ScrCompleted as ScreenCompleted).SetWon(won);
        screens.Push(screens.ScrCompleted);
    }
}
