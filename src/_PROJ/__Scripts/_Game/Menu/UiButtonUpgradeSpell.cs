/// <summary>
/// A button to upgrade a spell.
/// </summary>
public class UiButtonUpgradeSpell : UiButtonUpgrade
{
    private int spellId;

    /// <summary>
    /// Gets or sets the spell; setting refreshes the button.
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
        get { return SkillsData.GetSpellDamageId(this.spellId); }
    }
}
