/*
 * Confirmation dialog for buying one level of a skill. The caller sets Name and SkillId before
 * pushing the dialog. OnOpen shows the name and price and hooks the upgrade and back buttons, and
 * the upgrade handler spends the gold, raises the level, saves and pops. OnClose unhooks both
 * handlers and sets SkillId back to COUNT, so every opening needs fresh values.
 */
using UnityEngine;
using TMPro;

public class ScreenMenuConfirmSkill : ScreenMenuBase
{
   [UnityEngine.Serialization.FormerlySerializedAs("ButtonUpgradeSpell")]
   [SerializeField] UiButtonUpgradeSkill ButtonUpgradeSkill;
   [SerializeField] TextMeshProUGUI LabelName;
   [SerializeField] TextMeshProUGUI LabelPrice;

   public string Name = ":(";
   public SkillsData.ESkill SkillId = SkillsData.ESkill.COUNT;
   Profile profile;

   /// <summary>
   /// The price depends on the skill's current level in the profile set in OnOpen, so this only
   /// works while the screen is open.
   /// </summary>
   public int GetSkillCost(SkillsData.ESkill skill)
   {
      int level = UiButtonUpgradeSkill.GetSkillLevel(profile, SkillId).Value;
      var sData = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
      return sData.GetCost(skill, level);
   }

   public override void OnOpen()
   {
      base.OnOpen();
      profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
      ButtonUpgradeSkill.SkillIdEx = SkillId;
      ButtonUpgradeSkill.OnUpgradeClicked += Buttons_OnUpgradeClicked;
      LabelName.text = Name;
      LabelPrice.text = GetSkillCost(SkillId).ToString();
      WindowRef.OnBackClicked += Buttons_OnBackClicked;
   }

   public override void OnClose()
   {
      WindowRef.OnBackClicked -= Buttons_OnBackClicked;
      ButtonUpgradeSkill.OnUpgradeClicked -= Buttons_OnUpgradeClicked;
      profile = null;
      SkillId = SkillsData.ESkill.COUNT;
      base.OnClose();
   }

   void Buttons_OnBackClicked()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }

   void Buttons_OnUpgradeClicked()
   {
      int cost = GetSkillCost(SkillId);
      if (profile.Gold.Value < cost)
      {
         Shop.NotEnoughGold();
         return;
      }

      ObservableI32 skillLevel = UiButtonUpgradeSkill.GetSkillLevel(profile, SkillId);
      // The upgrade goes through only while the next level stays below LvlMax. With LvlMax 5,
      // level 3 becomes 4, but at level 4 the dialog just closes and no gold is taken.
      if (skillLevel.Value + 1 >= SpellBook.LvlMax)
      {
         GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
         return;
      }

      skillLevel.Value++;
      profile.Gold.Value -= cost;
      profile.Save();
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }
}
