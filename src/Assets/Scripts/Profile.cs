using System.Collections.Generic;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// A player's progress kept in a save slot.
/// Every entity is saved through <see cref="RSManager"/> under the key "Profile{id}{name}",
/// so that "Profile{id}*" addresses the whole slot.
/// </summary>
public class Profile
{
    #region Fields

    public readonly ObservableI32 Gold;
    public readonly ObservableI32 LevelUnlocked;
    public readonly ObservableI32 StoryShown;
    public readonly ObservableI32 ShieldLevel;
    public readonly ObservableI32 ObstaclesLevel;

    public readonly ObservableI32[] SpellLevels = new ObservableI32[SpellBook.Count];
    public readonly ObservableI32[] SpellCharges = new ObservableI32[SpellBook.Count];
    public readonly ObservableBool[] SpellsUnlocked = new ObservableBool[SpellBook.Count];
    public readonly ObservableI32[] BasicAttackLevels = new ObservableI32[SpellBook.Count];

    /// <summary>
    /// Stars per level, a <see cref="StarsHelper"/> tier bitmask.
    /// </summary>
    public readonly ObservableI32[] Stars = new ObservableI32[LevelMgr.LevelMax + 1];
    public readonly ObservableBool[] GoldMineUnlocked = new ObservableBool[CollectGoldMgr.MineNum];

    public readonly ObservableBool TutGetReward;
    public readonly ObservableBool TutOpenShop;
    public readonly ObservableBool TutOpenDefense;
    public readonly ObservableBool TutMine;
    public readonly ObservableBool TutMoreCoins;

    /// <summary>
    /// Rewards waiting on the map, null where none.
    /// </summary>
    private readonly LevelReward[] rewards = new LevelReward[LevelMgr.LevelMax + 1];

    /// <summary>
    /// The entities by name, each saved under "Profile{id}{name}". An observable's own key is the name
    /// with its index, the same in every slot, so that values can be copied between slots.
    /// </summary>
    private readonly Dictionary<string, ObservableI32[]> ints = new Dictionary<string, ObservableI32[]>();
    private readonly Dictionary<string, ObservableBool[]> bools = new Dictionary<string, ObservableBool[]>();

    private readonly string prefix;

    #endregion Fields

    /// <summary>
    /// Initializes a profile of a save slot with default values.
    /// </summary>
    /// <param name="id">The save slot, 0 is the active one.</param>
    public Profile(int id)
    {
        this.prefix = "Profile" + id;

        this.Gold = this.I32("Gold", 0);
        this.LevelUnlocked = this.I32("LevelUnlocked", 0);
        this.StoryShown = this.I32("StoryShown", -1);
        this.ShieldLevel = this.I32("ShieldLevel", 0);
        this.ObstaclesLevel = this.I32("ObstaclesLevel", 0);
        this.TutGetReward = this.Bool("TutGetReward", false);
        this.TutOpenShop = this.Bool("TutOpenShop", false);
        this.TutOpenDefense = this.Bool("TutOpenDefense", false);
        this.TutMine = this.Bool("TutMine", false);
        this.TutMoreCoins = this.Bool("TutMoreCoins", false);

        this.I32s("SpellLevels", this.SpellLevels, 0);
        this.I32s("SpellCharges", this.SpellCharges, 0);
        this.Bools("SpellsUnlocked", this.SpellsUnlocked, false);
        this.I32s("BasicAttackLevels", this.BasicAttackLevels, 0);
        this.I32s("Stars", this.Stars, 0);
        this.Bools("GoldMineUnlocked", this.GoldMineUnlocked, false);
    }

    /// <summary>
    /// Gets whether any spell is unlocked.
    /// </summary>
    public bool AnySpellUnlocked
    {
        get
        {
            foreach (ObservableBool unlocked in this.SpellsUnlocked)
            {
                if (unlocked.Value)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Removes every saved profile slot.
    /// </summary>
    public static void DeleteAll()
    {
        RSManager.RemoveAllWithoutChecking("Profile*");
        RSManager.Save();
    }

    #region Rewards

    public LevelReward GetReward(int level)
    {
        return this.rewards[level];
    }

    public bool HasReward(int level)
    {
        return this.rewards[level] != null;
    }

    /// <summary>
    /// Sets the reward waiting on a level, null clears it.
    /// </summary>
    public void SetReward(int level, LevelReward reward)
    {
        this.rewards[level] = reward;
    }

    #endregion Rewards

    /// <summary>
    /// Counts the stars of all levels.
    /// </summary>
    public int CountStars()
    {
        int count = 0;
        foreach (ObservableI32 stars in this.Stars)
        {
            count += CountStars(stars.Value);
        }

        return count;
    }

    /// <summary>
    /// Counts the stars of one level.
    /// </summary>
    public static int CountStars(int stars)
    {
        return (StarsHelper.GetStarTier1(stars) ? 1 : 0) + (StarsHelper.GetStarTier2(stars) ? 1 : 0) + (StarsHelper.GetStarTier3(stars) ? 1 : 0);
    }

    /// <summary>
    /// Copies every value of another profile.
    /// </summary>
    public void CopyFrom(Profile other)
    {
        foreach (var pair in this.ints)
        {
            CopyAll(pair.Value, other.ints[pair.Key]);
        }

        foreach (var pair in this.bools)
        {
            CopyAll(pair.Value, other.bools[pair.Key]);
        }

        for (int i = 0; i < this.rewards.Length; i++)
        {
            this.rewards[i] = other.rewards[i] == null ? null : new LevelReward(other.rewards[i]);
        }
    }

    #region Save / Load

    public void Save()
    {
        foreach (var pair in this.ints)
        {
            RSManager.Serialize(pair.Value, this.prefix + pair.Key, eSaveTarget.PLAYER_PREFS);
        }

        foreach (var pair in this.bools)
        {
            RSManager.Serialize(pair.Value, this.prefix + pair.Key, eSaveTarget.PLAYER_PREFS);
        }

        RSManager.Serialize(this.rewards, this.prefix + "Rewards", eSaveTarget.PLAYER_PREFS);
        RSManager.Save();
    }

    /// <summary>
    /// Loads the slot; what was never saved gets its default.
    /// </summary>
    public void Load()
    {
        foreach (var pair in this.ints)
        {
            CopyAll(pair.Value, RSManager.Deserialize<ObservableI32[]>(this.prefix + pair.Key));
        }

        foreach (var pair in this.bools)
        {
            CopyAll(pair.Value, RSManager.Deserialize<ObservableBool[]>(this.prefix + pair.Key));
        }

        var saved = RSManager.Deserialize<LevelReward[]>(this.prefix + "Rewards");
        for (int i = 0; i < this.rewards.Length; i++)
        {
            this.rewards[i] = saved != null && i < saved.Length ? saved[i] : null;
        }
    }

    #endregion Save / Load

    /// <summary>
    /// Copies the values of observables; a saved observable keeps the shuffled value of the same key,
    /// a missing one (null) resets to the default.
    /// </summary>
    private static void CopyAll<T>(Observable<T>[] to, Observable<T>[] from)
    {
        for (int i = 0; i < to.Length; i++)
        {
            to[i].CopyFrom(from != null && i < from.Length ? from[i] : null);
        }
    }

    private ObservableI32 I32(string name, int def)
    {
        return this.I32s(name, new ObservableI32[1], def)[0];
    }

    private ObservableBool Bool(string name, bool def)
    {
        return this.Bools(name, new ObservableBool[1], def)[0];
    }

    /// <summary>
    /// Fills and registers an array of entities saved under one key.
    /// </summary>
    private ObservableI32[] I32s(string name, ObservableI32[] array, int def)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new ObservableI32(name + i, def, null);
        }

        this.ints.Add(name, array);
        return array;
    }

    private ObservableBool[] Bools(string name, ObservableBool[] array, bool def)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new ObservableBool(name + i, def, null);
        }

        this.bools.Add(name, array);
        return array;
    }
}
