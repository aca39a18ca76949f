// Stand-in for the rewarded video ad service (ads SDK): "plays" an ad for a second and reports whether it was watched to the end.
using System;
using System.Collections;
using UnityEngine;

namespace PlatformServices
{
    public static class AdService
    {
        // Whether the player watches the ad to the end (the host or a test may set false).
        public static bool WatchToEnd = true;

        // Run as a coroutine; onEnded(watched) is called when the ad ends.
        public static IEnumerator Play(Action<bool> onEnded)
        {
            Debug.Log("[Services] Ad playing");
            yield return new WaitForSecondsRealtime(1f);
            onEnded(WatchToEnd);
        }
    }
}
