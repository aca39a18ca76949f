using PlatformServices;
using UnityEngine;

/// <summary>
/// Plays a rewarded ad when its screen opens; GetReward tells whether it was watched to the end.
/// Closes its screen when the ad ends.
/// </summary>
public class RewardAd : MonoBehaviour
{
   public bool GetReward { get; private set; }

   bool pending;

   public void OnOpen()
   {
      GetReward = false;
      pending = true;
   }

   void Update()
   {
      // started here: the screen may still be inactive in OnOpen
      if (pending)
      {
         pending = false;
         StartCoroutine(AdService.Play(Ad_OnEnded));
      }
   }

   void Ad_OnEnded(bool watched)
   {
      GetReward = watched;
      var mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
      if (mgr.IsOnTop(mgr.ScrRewardAd))
      {
         mgr.Pop();
      }
   }
}
