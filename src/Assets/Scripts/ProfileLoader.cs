using UnityEngine;

/// <summary>
/// Holds the active player profile and the skills data.
/// </summary>
public class ProfileLoader : GlobalBehaviour<ProfileLoader>, IGlobal
{
    /// <summary>
    /// The skills data asset.
    /// </summary>
    /// <remarks>Setup via Editor, else loaded from Resources.</remarks>
    [SerializeField]
    private SkillsData skillData = null;

    /// <summary>
    /// Fires when a profile was loaded and set active.
    /// </summary>
    public event GameEvent OnActiveChanged;

    public bool Inited { get; set; }

    /// <summary>
    /// Gets the active profile, null before <see cref="Load(int)"/>.
    /// </summary>
    public Profile Active { get; private set; }

    public SkillsData SkillDataRef
    {
        get
        {
            if (this.skillData == null)
            {
                this.skillData = Resources.Load<SkillsData>("SkillsData");
            }

            return this.skillData;
        }
    }

    private void Awake()
    {
        this.InitInstance();
    }

    /// <summary>
    /// Loads a profile slot and makes it active.
    /// </summary>
    /// <param name="profileId">The save slot.</param>
    public void Load(int profileId)
    {
        var profile = new Profile(profileId);
        profile.Load();
        this.Active = profile;

        if (this.OnActiveChanged != null)
        {
            this.OnActiveChanged();
        }
    }

    public void Save()
    {
        if (this.Active != null)
        {
            this.Active.Save();
        }
    }
}
