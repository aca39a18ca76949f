using UnityEngine;

/// <summary>
/// The analytics events; the analytics service is not part of the game: they are logged.
/// </summary>
public static class PrivevioAnalytics
{
   public static void SendAdCompleted(int rewardId)
   {
      Debug.LogFormat("[Analytics] AdCompleted reward: {0}", rewardId);
   }

   public static void SendAdAborted(int rewardId)
   {
      Debug.LogFormat("[Analytics] AdAborted reward: {0}", rewardId);
   }
}
