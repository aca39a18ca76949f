/*
 * Defense menu with two skill upgrade buttons, one for the shield and one for obstacles. Clicking
 * either copies that button's Name and SkillIdEx into the shared skill confirmation screen and
 * pushes it, and back pops this screen. The handlers are added in OnOpen and removed in OnClose,
 * so they act only while the screen is open.
 */
using UnityEngine;
using TMPro;

public class ScreenMenuDefense : ScreenMenuBase
{
   [SerializeField] UiButtonUpgradeSkill ButtonUpgradeShield;
   [SerializeField] UiButtonUpgradeSkill ButtonUpgradeObstacles;

   public override void OnOpen()
   {
      base.OnOpen();
      WindowRef.OnBackClicked += WindowRef_OnBackClicked;

      ButtonUpgradeShield.OnUpgradeClicked += UpgradeShield_OnClicked;
      ButtonUpgradeObstacles.OnUpgradeClicked += UpgradeObstacle_OnClicked;

      ButtonUpgradeShield.SkillIdEx = ButtonUpgradeShield.SkillIdEx;
      ButtonUpgradeObstacles.SkillIdEx = ButtonUpgradeObstacles.SkillIdEx;
   }

   public override void OnClose()
   {
      WindowRef.OnBackClicked -= WindowRef_OnBackClicked;
      ButtonUpgradeShield.OnUpgradeClicked -= UpgradeShield_OnClicked;
      ButtonUpgradeObstacles.OnUpgradeClicked -= UpgradeObstacle_OnClicked;
      base.OnClose();
   }

   void WindowRef_OnBackClicked()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }

   void UpgradeShield_OnClicked()
   {
      UpgradeSkill_OnClicked(ButtonUpgradeShield);
   }

   void UpgradeObstacle_OnClicked()
   {
      UpgradeSkill_OnClicked(ButtonUpgradeObstacles);
   }

   /// <summary>
   /// The confirmation screen reads Name and SkillId in its own OnOpen, so both must be set before
   /// Push.
   /// </summary>
   static void UpgradeSkill_OnClicked(UiButtonUpgradeSkill sender)
   {
      var mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
      mgr.ScrConfirmSkill.Name = sender.Name;
      mgr.ScrConfirmSkill.SkillId = sender.SkillIdEx;
      mgr.Push(mgr.ScrConfirmSkill);
   }
}
