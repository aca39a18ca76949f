using UnityEngine;

/// <summary>
/// A button to upgrade a defense skill.
/// </summary>
public class UiButtonUpgradeSkill : UiButtonUpgrade
{
    /// <summary>
    /// The name of the skill shown to the player.
    /// </summary>
    public string Name;

    [SerializeField]
    private SkillsData.ESkill skillId = SkillsData.ESkill.ShieldHp;

    /// <summary>
    /// Gets or sets the skill; setting refreshes the button.
    /// </summary>
    public SkillsData.ESkill SkillIdEx
    {
        get { return this.skillId; }

        set
        {
            this.skillId = value;
            this.Refresh();
        }
    }

    /// <inheritdoc/>
    protected override SkillsData.ESkill Skill
    {
        get { return this.skillId; }
    }

    /// <summary>
    /// Gets the profile's level of a skill.
    /// </summary>
    public static ObservableI32 GetSkillLevel(Profile profile, SkillsData.ESkill skill)
    {
        switch (skill)
        {
            case SkillsData.ESkill.ShieldHp:
                return profile.ShieldLevel;
            case SkillsData.ESkill.ObstacleHp:
                return profile.ObstaclesLevel;
            case SkillsData.ESkill.COUNT:
                return null;
        }

        if (skill >= SkillsData.ESkill.Attack0Damage)
        {
            return profile.BasicAttackLevels[(skill - SkillsData.ESkill.Attack0Damage) / 2];
        }

        return profile.SpellLevels[(skill - SkillsData.ESkill.FireballDamage) / 2];
    }
}
