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
      if (!profile.TutMoreCoins.Value)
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
      GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
   }

}
