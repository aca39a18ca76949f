using UnityEngine;
using TMPro;

public class ScreenMenuConfirmAttack : ScreenMenuBase
{
   [SerializeField] UiButtonUpgradeAttack buttonUpgradeAttack;
   [SerializeField] TextMeshProUGUI labelName;
   [SerializeField] TextMeshProUGUI labelPrice;

   public int SpellId = -1;
   Profile profile;

   int GetAttackCost()
   {
      int level = profile.BasicAttackLevels[SpellId].Value;
      var sData = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
      return sData.GetCost(SkillsData.GetAttackDamageId(SpellId), level);
   }

   public override void OnOpen()
   {
      base.OnOpen();
      profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
      buttonUpgradeAttack.SpellId = SpellId;
      buttonUpgradeAttack.OnUpgradeClicked += Buttons_OnUpgradeClicked;
      labelName.text = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[SpellId].NameVisible;
      labelPrice.text = GetAttackCost().ToString();
      WindowRef.OnBackClicked += Buttons_OnBackClicked;
   }

   public override void OnClose()
   {
      WindowRef.OnBackClicked -= Buttons_OnBackClicked;
      buttonUpgradeAttack.OnUpgradeClicked -= Buttons_OnUpgradeClicked;
      profile = null;
      SpellId = -1;
      base.OnClose();
   }

   void Buttons_OnBackClicked()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }

   void Buttons_OnUpgradeClicked()
   {
      int cost = GetAttackCost();
      if (profile.Gold.Value < cost)
      {
         Shop.NotEnoughGold();
         return;
      }

      ObservableI32 level = profile.BasicAttackLevels[SpellId];
      if (profile.SpellsUnlocked[SpellId].Value && level.Value + 1 < SpellBook.LvlMax)
      {
         level.Value++;
         profile.Gold.Value -= cost;
         profile.Save();
      }
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }
}
