using PlatformServices;
using UnityEngine;

/// <summary>
/// The game services (sign-in and achievements) of the platform.
/// </summary>
public class PrivevioGameServices
{
   const string keyDisabled = "GameServicesDisabled";

   public event GameEvent<bool> OnConnectedChanged;

   /// <summary>
   /// The player opted out of the game services.
   /// </summary>
   public static bool Disabled
   {
      get { return PlayerPrefs.GetInt(keyDisabled, 0) == 1; }
      set
      {
         PlayerPrefs.SetInt(keyDisabled, value ? 1 : 0);
         PlayerPrefs.Save();
      }
   }

   public bool IsConnected
   {
      get { return SignInService.SignedIn; }
   }

   public void Connect()
   {
      SignInService.SignIn(ConnectedChanged);
   }

   public void Disconnect()
   {
      SignInService.SignOut();
      ConnectedChanged(false);
   }

   public void ShowAchievements()
   {
      if (IsConnected)
      {
         SignInService.ShowAchievements();
      }
   }

   void ConnectedChanged(bool isConnected)
   {
      if (OnConnectedChanged != null) OnConnectedChanged(isConnected);
   }
}
