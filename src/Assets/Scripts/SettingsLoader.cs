/// <summary>
/// Holds the active global settings.
/// </summary>
public class SettingsLoader : GlobalBehaviour<SettingsLoader>, IGlobal
{
    /// <summary>
    /// Fires when the settings were loaded.
    /// </summary>
    public event GameEvent OnActiveChanged;

    public bool Inited { get; set; }

    /// <summary>
    /// Gets the settings, null before <see cref="Load"/>.
    /// </summary>
    public GlobalSettings Active { get; private set; }

    private void Awake()
    {
        this.InitInstance();
    }

    public void Load()
    {
        var settings = new GlobalSettings();
        settings.Load();
        this.Active = settings;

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
