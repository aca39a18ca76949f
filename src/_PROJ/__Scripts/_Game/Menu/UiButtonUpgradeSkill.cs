using UnityEngine;

public class UiButtonUpgradeSkill : UiButtonUpgrade
{
   public string Name;
   [SerializeField] SkillsData.ESkill skillId = SkillsData.ESkill.ShieldHp;

   public SkillsData.ESkill SkillIdEx
   {
      get { return skillId; }
      set
      {
         skillId = value;
         Refresh();
      }
   }

   protected override SkillsData.ESkill Skill
   {
      get { return skillId; }
   }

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

      // Spell and attack skills come in pairs (damage, stat), one pair per spell or mage.
      if (skill >= SkillsData.ESkill.Attack0Damage)
      {
         return profile.BasicAttackLevels[(skill - SkillsData.ESkill.Attack0Damage) / 2];
      }
      return profile.SpellLevels[(skill - SkillsData.ESkill.FireballDamage) / 2];
   }
}
