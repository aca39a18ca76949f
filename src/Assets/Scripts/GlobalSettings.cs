using VoxelBusters.RuntimeSerialization;

/// <summary>
/// The settings of the game shared by all profiles.
/// Every entity is saved through <see cref="RSManager"/> under the key "Settings{name}".
/// </summary>
public class GlobalSettings
{
    private const string Prefix = "Settings";

    /// <summary>
    /// Volumes are in range [0, 100].
    /// </summary>
    public readonly ObservableI32 SoundVolume = new ObservableI32("SoundVolume", 100, null);
    public readonly ObservableI32 MusicVolume = new ObservableI32("MusicVolume", 100, null);
    public readonly ObservableBool SoundMuted = new ObservableBool("SoundMuted", false, null);
    public readonly ObservableBool MusicMuted = new ObservableBool("MusicMuted", false, null);

    /// <summary>
    /// The ads were paid off.
    /// </summary>
    public readonly ObservableBool AdFree = new ObservableBool("AdFree", false, null);

    /// <summary>
    /// Removes the saved settings.
    /// </summary>
    public static void DeleteAll()
    {
        RSManager.RemoveAllWithoutChecking(Prefix + "*");
        RSManager.Save();
    }

    public void Save()
    {
        RSManager.Serialize(this.SoundVolume, Prefix + "SoundVolume", eSaveTarget.PLAYER_PREFS);
        RSManager.Serialize(this.MusicVolume, Prefix + "MusicVolume", eSaveTarget.PLAYER_PREFS);
        RSManager.Serialize(this.SoundMuted, Prefix + "SoundMuted", eSaveTarget.PLAYER_PREFS);
        RSManager.Serialize(this.MusicMuted, Prefix + "MusicMuted", eSaveTarget.PLAYER_PREFS);
        RSManager.Serialize(this.AdFree, Prefix + "AdFree", eSaveTarget.PLAYER_PREFS);
        RSManager.Save();
    }

    /// <summary>
    /// Loads the settings; what was never saved gets its default.
    /// </summary>
    public void Load()
    {
        this.SoundVolume.CopyFrom(RSManager.Deserialize<ObservableI32>(Prefix + "SoundVolume"));
        this.MusicVolume.CopyFrom(RSManager.Deserialize<ObservableI32>(Prefix + "MusicVolume"));
        this.SoundMuted.CopyFrom(RSManager.Deserialize<ObservableBool>(Prefix + "SoundMuted"));
        this.MusicMuted.CopyFrom(RSManager.Deserialize<ObservableBool>(Prefix + "MusicMuted"));
        this.AdFree.CopyFrom(RSManager.Deserialize<ObservableBool>(Prefix + "AdFree"));
    }
}
