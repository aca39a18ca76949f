// Stand-in for the rewarded video ad service (ads SDK): "plays" an ad for a while and reports whether it was watched to the end.
using System;
using System.Collections;
using UnityEngine;

namespace PlatformServices
{
    public static class AdService
    {
        // Whether the player watches the ad to the end (the host or a test may set false).
        public static bool WatchToEnd = true;

        // The length of the ad in real seconds.
        public static float Duration = 1f;

        // Run as a coroutine; onEnded(watched) is called when the ad ends.
        public static IEnumerator Play(Action<bool> onEnded)
        {
            Debug.Log("[Services] Ad playing");
            yield return new WaitForSecondsRealtime(Duration);
            onEnded(WatchToEnd);
        }
    }
}
