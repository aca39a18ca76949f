using UnityEngine;

/// The level's score: bullets shot, and dwarves saved through the run (an endless run keeps the scene).
public class PlayerScore : GlobalBehaviour<PlayerScore>, IGlobal
{
    public int BulletsShot;

    public int SurvivorsSaved { get; private set; }

    public event GameEvent<int> OnSurvivorsSavedChanged;

    public bool Inited { get; set; }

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
        BulletsShot = 0;
        if (OnSurvivorsSavedChanged != null) OnSurvivorsSavedChanged(SurvivorsSaved);
    }

    public void SurvivorSaved()
    {
        SurvivorsSaved++;
        if (OnSurvivorsSavedChanged != null) OnSurvivorsSavedChanged(SurvivorsSaved);
    }
}
