// Stand-in for the platform's sign-in and achievements service (game services SDK): signs in at once, no network.
using System;
using UnityEngine;

namespace PlatformServices
{
    public static class SignInService
    {
        public static bool SignedIn { get; private set; }

        public static void SignIn(Action<bool> onResult)
        {
            SignedIn = true;
            onResult(SignedIn);
        }

        public static void SignOut()
        {
            SignedIn = false;
        }

        public static void ShowAchievements()
        {
            Debug.Log("[Services] Achievements shown");
        }
    }
}
