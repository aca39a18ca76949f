using System;
using UnityEngine;

/// <summary>
/// The values and upgrade costs of the skills per level.
/// </summary>
[CreateAssetMenu(fileName = "SkillsData", menuName = "Privevio/Skills Data")]
public class SkillsData : ScriptableObject
{
    /// <summary>
    /// The skills: defense, spells (damage and its stat) and each mage's basic attack.
    /// </summary>
    public enum ESkill
    {
        ShieldHp,
        ObstacleHp,
        FireballDamage,
        FireballStat,
        LightningDamage,
        LightningStat,
        BlizzardDamage,
        BlizzardStat,
        Attack0Damage,
        Attack0Crit,
        Attack1Damage,
        Attack1Crit,
        Attack2Damage,
        Attack2Crit,
        COUNT
    }

    /// <summary>
    /// A skill's value and upgrade cost per level.
    /// </summary>
    [Serializable]
    public class Skill
    {
        public ESkill Id = ESkill.COUNT;
        public float[] Values;
        public int[] Costs;

        /// <summary>
        /// A spell charge's cost per level, for a spell damage skill.
        /// </summary>
        public int[] ChargeCosts;
    }

    /// <summary>
    /// The skill entries.
    /// </summary>
    /// <remarks>Setup via Editor</remarks>
    public Skill[] Skills;

    public static ESkill GetAttackDamageId(int mageId)
    {
        return ESkill.Attack0Damage + mageId * 2;
    }

    public static ESkill GetAttackCritId(int mageId)
    {
        return ESkill.Attack0Crit + mageId * 2;
    }

    public static ESkill GetSpellDamageId(int spellId)
    {
        return ESkill.FireballDamage + spellId * 2;
    }

    /// <summary>
    /// Gets the skill's value at a level.
    /// </summary>
    public float GetValue(ESkill skill, int level)
    {
        return At(this.Find(skill).Values, level);
    }

    /// <summary>
    /// Gets the price of upgrading the skill from a level.
    /// </summary>
    public int GetCost(ESkill skill, int level)
    {
        return At(this.Find(skill).Costs, level);
    }

    /// <summary>
    /// Gets the price of one charge of a spell at a level.
    /// </summary>
    public int GetCostCharge(int spellId, int level)
    {
        return At(this.Find(GetSpellDamageId(spellId)).ChargeCosts, level);
    }

    private static T At<T>(T[] values, int level)
    {
        return values[Mathf.Clamp(level, 0, values.Length - 1)];
    }

    private Skill Find(ESkill skill)
    {
        foreach (Skill s in this.Skills)
        {
            if (s.Id == skill)
            {
                return s;
            }
        }

        throw new ArgumentException("No data for skill " + skill);
    }
}
