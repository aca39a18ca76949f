/// <summary>
/// A button to upgrade the basic attack of a mage.
/// </summary>
public class UiButtonUpgradeAttack : UiButtonUpgrade
{
    private int spellId;

    /// <summary>
    /// Gets or sets the mage; setting refreshes the button.
    /// </summary>
    public int SpellId
    {
        get { return this.spellId; }

        set
        {
            this.spellId = value;
            this.Refresh();
        }
    }

    /// <inheritdoc/>
    protected override SkillsData.ESkill Skill
    {
        get { return SkillsData.GetAttackDamageId(this.spellId); }
    }
}
