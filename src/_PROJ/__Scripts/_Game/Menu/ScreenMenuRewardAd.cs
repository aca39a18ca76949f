/*
 * Screen wrapping a rewarded ad: opening starts the ad, and GetReward reports its result.
 */
using UnityEngine;

public class ScreenMenuRewardAd : ScreenMenuBase
{
   [SerializeField] RewardAd adRef;

   public override void OnOpen()
   {
      adRef.OnOpen();
      base.OnOpen();
   }

   public bool GetReward { get { return adRef.GetReward; } }
}
