public class UiButtonUpgradeAttack : UiButtonUpgradeSpell
{
   protected override SkillsData.ESkill Skill
   {
      get { return SkillsData.GetAttackDamageId(SpellId); }
   }
}
