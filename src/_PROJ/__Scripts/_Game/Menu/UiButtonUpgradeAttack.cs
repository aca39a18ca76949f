/// <summary>
/// A button to upgrade the basic attack of a mage.
/// </summary>
public class UiButtonUpgradeAttack : UiButtonUpgradeSpell
{
    /// <inheritdoc/>
    protected override SkillsData.ESkill Skill
    {
        get { return SkillsData.GetAttackDamageId(this.SpellId); }
    }
}
