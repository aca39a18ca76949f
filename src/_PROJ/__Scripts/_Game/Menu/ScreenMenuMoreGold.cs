/*
 * Screen whose next button pops the game screen stack when one exists and the menu stack
 * otherwise. The first time its opening transition ends, it pushes the info screen, then sets the
 * TutMoreCoins flag and saves so the info is not pushed again.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenMenuMoreGold : ScreenMenuBase
{
   public override void OnOpen()
   {
      base.OnOpen();
      WindowRef.OnNextClicked += Continue;
   }

   protected override void InEnded()
   {
      base.InEnded();
      Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
      if (!profile.TutMoreCoins.Value && GlobalBehaviour<ScreenMgrMenu>.HasInstance)
      {
         var mgrMenu = GlobalBehaviour<ScreenMgrMenu>.Instance;
         mgrMenu.Push(mgrMenu.ScrMoreGoldInfo);

         profile.TutMoreCoins.Value = true;
         profile.Save();
      }
   }

   public override void OnClose()
   {
      base.OnClose();
      WindowRef.OnNextClicked -= Continue;
   }

   public void Continue()
   {
      if (GlobalBehaviour<ScreenMgrGame>.HasInstance)
         GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
      else
         GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }

}
