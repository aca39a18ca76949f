using UnityEngine;

/// <summary>
/// The spells, one per mage.
/// </summary>
[CreateAssetMenu(fileName = "SpellBook", menuName = "Privevio/Spell Book")]
public class SpellBook : ScriptableObject
{
    /// <summary>
    /// The number of spells (and mages).
    /// </summary>
    public const int Count = 3;

    public const int FireballId = (int)SpellType.Fireball;
    public const int LightningId = (int)SpellType.Lightning;
    public const int BlizzardId = (int)SpellType.Blizzard;

    /// <summary>
    /// The number of levels of a spell or skill; upgrades stop at LvlMax - 1.
    /// </summary>
    public const int LvlMax = 10;

    /// <summary>
    /// The charges given and the charges cap raised by each spell upgrade.
    /// </summary>
    public const int BonusChargesPerLevel = 2;

    /// <summary>
    /// The charges cap at spell level 0.
    /// </summary>
    private const int MaxChargesBase = 15;

    /// <summary>
    /// The spells by id.
    /// </summary>
    /// <remarks>Setup via Editor</remarks>
    public SpellStats[] Spells;

    /// <summary>
    /// Gets the charges cap of a spell level.
    /// </summary>
    public static int CalcMaxCharges(int level)
    {
        return MaxChargesBase + level * BonusChargesPerLevel;
    }
}
