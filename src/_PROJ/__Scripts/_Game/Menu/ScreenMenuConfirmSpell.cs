/*
 * Confirmation dialog for buying the next level of the spell chosen by SpellId, which the caller
 * sets before pushing it. The price is the cost of the spell's damage entry at its current level.
 * On confirm, the purchase happens only if there is enough gold, the spell is unlocked and the
 * level cap is not reached. Otherwise the dialog shows the gold warning or simply pops. OnClose
 * unhooks the handlers and sets SpellId back to -1.
 */
using UnityEngine;
using TMPro;

public class ScreenMenuConfirmSpell : ScreenMenuBase
{
   const string format = "Damage: {0:+#;-#}\nProjectiles: {1:+#;-#}";

   [SerializeField] UiButtonUpgradeSpell ButtonUpgradeSpell;
   [SerializeField] TextMeshProUGUI LabelName;
   [SerializeField] TextMeshProUGUI LabelPrice;

   public int SpellId = -1;
   Profile profile;

   int GetSpellCost(int spellId)
   {
      int level = profile.SpellLevels[spellId].Value;
      var sData = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
      return sData.GetCost(SkillsData.GetSpellDamageId(spellId), level);
   }

   public override void OnOpen()
   {
      base.OnOpen();
      profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
      SpellBook sBook = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef;

      // SpellId indexes both the spell book and the profile lists, so it must be a valid spell
      // index when the screen opens.
      SpellStats sData = sBook.Spells[SpellId];
      ButtonUpgradeSpell.SpellId = SpellId;
      ButtonUpgradeSpell.OnUpgradeClicked += Buttons_OnNextClicked;
      LabelName.text = sData.NameVisible;
      LabelPrice.text = GetSpellCost(SpellId).ToString();
      WindowRef.OnBackClicked += Buttons_OnBackClicked;
   }

   public override void OnClose()
   {
      WindowRef.OnBackClicked -= Buttons_OnBackClicked;
      ButtonUpgradeSpell.OnUpgradeClicked -= Buttons_OnNextClicked;
      profile = null;
      SpellId = -1;
      base.OnClose();
   }

   void Buttons_OnBackClicked()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }


   void Buttons_OnNextClicked()
   {
      int cost = GetSpellCost(SpellId);
      if (profile.Gold.Value < cost)
      {
         Shop.NotEnoughGold();
         return;
      }

      if (!profile.SpellsUnlocked[SpellId].Value)
      {
         GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
         return;
      }

      // The level cap works as it does for skills: level L upgrades only when L+1 is below LvlMax.
      if (profile.SpellLevels[SpellId].Value + 1 >= SpellBook.LvlMax)
      {
         GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
         return;
      }

      // A level-up also grants BonusChargesPerLevel extra charges before the level rises. The gold
      // deduction and the save happen in the same step.
      profile.SpellCharges[SpellId].Value += SpellBook.BonusChargesPerLevel;
      profile.SpellLevels[SpellId].Value++;
      profile.Gold.Value -= cost;
      profile.Save();
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }
}
