public class UiButtonUpgradeSpell : UiButtonUpgrade
{
   int spellId;

   public int SpellId
   {
      get { return spellId; }
      set
      {
         spellId = value;
         Refresh();
      }
   }

   protected override SkillsData.ESkill Skill
   {
      get { return SkillsData.GetSpellDamageId(spellId); }
   }
}
