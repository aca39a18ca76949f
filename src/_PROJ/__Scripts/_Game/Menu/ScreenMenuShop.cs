/*
 * Spell shop with one tab toggle per spell, where the selected tab index is the spell id. That id
 * is shown in the slot and passed to the spell and attack upgrade buttons. Update polls the toggle
 * group and routes a newly active toggle through SpellId, whose setter refreshes the slot, the
 * buttons and the toggles. Upgrade clicks hand the spell id to the matching confirmation screen
 * and push it. ButtonShop stays non-interactable from opening until the closing transition ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScreenMenuShop : ScreenMenuBase
{
   [SerializeField] UiShopSpellSlot SlotRef;
   [SerializeField] ToggleGroup TabGroupRef;
   [SerializeField] UiButtonUpgradeSpell ButtonUpgradeSpell;
   [SerializeField] UiButtonUpgradeAttack ButtonUpgradeAttack;
   [SerializeField] List<Toggle> Toggles;
   [SerializeField] List<GameObject> ToggleLocks;
   [SerializeField] Button ButtonShop;

   Toggle tabActiveOld;
   bool registered;
   int spellId;

   Profile profile;

   /// <summary>
   /// Setting this always refreshes the tab, even for the same id. The value must be a valid index
   /// into Toggles.
   /// </summary>
   public int SpellId
   {
      get { return spellId; }
      set
      {
         spellId = value;
         OnTabChanged();
      }
   }

   void Awake()
   {
      // The active profile is read once here and reused on every opening.
      profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
   }

   void RegisterToggles()
   {
      for (int i = 0; i < Toggles.Count; i++)
      {
         TabGroupRef.RegisterToggle(Toggles[i]);
      }
   }

   void Update()
   {
      // tabActiveOld keeps the same tab from being reapplied every frame, so only a switch to a
      // different toggle changes SpellId.
      if (TabGroupRef.AnyTogglesOn())
      {
         Toggle newActive = TabGroupRef.GetToggleActive();
         if (newActive != tabActiveOld)
         {
            OnTabChangedGUI(Toggles.IndexOf(newActive));
            tabActiveOld = newActive;
         }
      }
   }

   void OnTabChangedGUI(int newId)
   {
      SpellId = newId;
   }

   void OnTabChanged()
   {
      if (!registered)
      {
         RegisterToggles();
      }
      SlotRef.ChangeSpell(SpellId);
      ButtonUpgradeSpell.SpellId = SpellId;
      ButtonUpgradeAttack.SpellId = SpellId;
      // Also turns the toggle on in code, so a selection made through SpellId, such as the 0 set
      // on open, shows in the tabs.
      TabGroupRef.NotifyToggleOn(Toggles[spellId]);
      Toggles[spellId].isOn = true;
   }

   void UpgradeSpell_OnClicked()
   {
      var mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
      mgr.ScrConfirmSpell.SpellId = SpellId;
      mgr.Push(mgr.ScrConfirmSpell);
   }

   void UpgradeAttack_OnClicked()
   {
      var mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
      mgr.ScrConfirmAttack.SpellId = SpellId;
      mgr.Push(mgr.ScrConfirmAttack);
   }

   public override void OnOpen()
   {
      base.OnOpen();
      WindowRef.OnBackClicked += WindowRef_OnBackClicked;
      ButtonUpgradeSpell.OnUpgradeClicked += UpgradeSpell_OnClicked;
      ButtonUpgradeAttack.OnUpgradeClicked += UpgradeAttack_OnClicked;
      ButtonShop.interactable = false;
      SpellId = 0;
      // Toggles, ToggleLocks and the profile's SpellsUnlocked share the same index, so the other
      // two need at least as many entries as Toggles. Locked tabs cannot be clicked and show their
      // lock.
      for (int i = 0; i < Toggles.Count; i++)
      {
         bool unlocked = profile.SpellsUnlocked[i].Value;
         Toggles[i].interactable = unlocked;
         ToggleLocks[i].SetActive(!unlocked);
      }
   }

   public override void OnClose()
   {
      WindowRef.OnBackClicked -= WindowRef_OnBackClicked;
      ButtonUpgradeSpell.OnUpgradeClicked -= UpgradeSpell_OnClicked;
      ButtonUpgradeAttack.OnUpgradeClicked -= UpgradeAttack_OnClicked;
      GlobalBehaviour<ProfileLoader>.Instance.Active.Save();
      base.OnClose();
   }

   void WindowRef_OnBackClicked()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }

   protected override void OutEnded()
   {
      base.OutEnded();
      ButtonShop.interactable = true;
   }
}
