/*
 * Settings screen whose back, restart and next buttons all pop it. While open, it follows the game
 * services connection: the achievements button is interactable only when connected, and the
 * disabled-services marker shows otherwise. The services button switches the connection and the
 * static Disabled flag together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenMenuSettings : ScreenMenuBase
{
   [SerializeField] Button buttonAchievements;
   [SerializeField] GameObject buttonServicesDisable;

   bool GameServiceConnected
   {
      get
      {
         return GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.IsConnected;
      }
   }

   public override void OnOpen()
   {
      base.OnOpen();
      WindowRef.OnBackClicked += Buttons_OnBackClicked;
      WindowRef.OnRestartClicked += Buttons_OnBackClicked;
      WindowRef.OnNextClicked += Buttons_OnBackClicked;
      GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.OnConnectedChanged += GameServicesRef_OnConnectedChanged;
      // Applies the current state at once, so the buttons are correct before any change event
      // arrives.
      GameServicesRef_OnConnectedChanged(GameServiceConnected);
   }

   void GameServicesRef_OnConnectedChanged(bool isConnected)
   {
      buttonAchievements.interactable = isConnected;
      buttonServicesDisable.SetActive(!isConnected);
   }

   public override void OnClose()
   {
      base.OnClose();
      WindowRef.OnBackClicked -= Buttons_OnBackClicked;
      WindowRef.OnRestartClicked -= Buttons_OnBackClicked;
      WindowRef.OnNextClicked -= Buttons_OnBackClicked;
      GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.OnConnectedChanged -= GameServicesRef_OnConnectedChanged;
   }

   void Buttons_OnBackClicked()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }

   public void Achievements_OnClicked()
   {
      // The connection is checked again here rather than trusting the button's interactable state.
      if (GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.IsConnected)
      {
         GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.ShowAchievements();
      }
   }

   public void Services_OnClicked()
   {
      // Connected means turning services off: the flag is set, then the connection is dropped.
      // Otherwise the flag is cleared and a connection is requested.
      if (GameServiceConnected)
      {
         PrivevioGameServices.Disabled = true;
         GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.Disconnect();
      }
      else
      {
         PrivevioGameServices.Disabled = false;
         GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.Connect();
      }
   }
}
