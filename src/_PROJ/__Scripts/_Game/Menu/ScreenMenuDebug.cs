/*
 * Debug panel that binds a level slider and three groups of buttons each time it opens. Load and
 * save buttons act on stored profiles numbered from 1, and reset buttons on numbers from 0. Save
 * copies the active profile into a numbered one. Load copies a numbered profile into the active
 * one, saves it and reloads the scene. OnClose drops the runtime listeners so that reopening does
 * not stack duplicates, then saves the active profile.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.RuntimeSerialization;

public class ScreenMenuDebug : ScreenMenuBase
{
   [SerializeField] ScreenLevelSelect ScrLevelSelect;
   [SerializeField] DebugInt DebugSliderRef;
   [SerializeField] Button[] DebugButtonSave;
   [SerializeField] Button[] DebugButtonLoad;
   [SerializeField] Button[] DebugButtonReset;
   void Awake()
   {
   }

   public override void OnOpen()
   {
      var p = GlobalBehaviour<ProfileLoader>.Instance.Active;
      DebugSliderRef.Value = p.LevelUnlocked.Value;
      DebugSliderRef.SliderRef.onValueChanged.AddListener(ScrLevelSelect.Slider_ValueChanged);

      // DebugButtonSave is indexed with DebugButtonLoad's length, so it needs at least as many
      // entries. Button 0 maps to profile 1, button 1 to profile 2, and so on.
      for (int i = 0; i < DebugButtonLoad.Length; i++)
      {
         // Each lambda needs its own copy of the id. Capturing the for-loop variable i directly
         // would leave every button with its final value.
         int profileId = i + 1;
         DebugButtonLoad[i].onClick.AddListener(() => ButtonLoad_OnClicked(profileId));
         DebugButtonSave[i].onClick.AddListener(() => ButtonSave_OnClicked(profileId));
      }

      for (int i = 0; i < DebugButtonReset.Length; i++)
      {
         int profileId = i;
         DebugButtonReset[i].onClick.AddListener(() => ButtonReset_OnClicked(profileId));
      }

      base.OnOpen();
   }

   public override void OnClose()
   {
      base.OnClose();
      DebugSliderRef.SliderRef.onValueChanged.RemoveListener(ScrLevelSelect.Slider_ValueChanged);
      for (int i = 0; i < DebugButtonLoad.Length; i++)
      {
         DebugButtonLoad[i].onClick.RemoveAllListeners();
         DebugButtonSave[i].onClick.RemoveAllListeners();
      }
      for (int i = 0; i < DebugButtonReset.Length; i++)
      {
         DebugButtonReset[i].onClick.RemoveAllListeners();
      }
      GlobalBehaviour<ProfileLoader>.Instance.Active.Save();
   }

   public void ResetProfiles()
   {
      // Clears the OpenMap flag, deletes every profile and the global settings, then restarts the
      // scene.
      PrivevioLoader.OpenMap = false;
      Profile.DeleteAll();
      GlobalSettings.DeleteAll();
      Scenes.Reload();
   }

   void ButtonReset_OnClicked(int profileId)
   {
      // Deletes every stored entry whose key matches the prefix, for example "Profile2*" for
      // button 2. Only clearing number 0 reloads the scene.
      RSManager.RemoveAllWithoutChecking(string.Format("Profile{0}*", profileId));
      if (profileId == 0)
      {
         Scenes.Reload();
      }
   }

   void ButtonSave_OnClicked(int profileId)
   {
      Profile active = GlobalBehaviour<ProfileLoader>.Instance.Active;
      Profile filed = new Profile(profileId);
      filed.CopyFrom(active);
      filed.Save();
   }

   void ButtonLoad_OnClicked(int profileId)
   {
      Profile active = GlobalBehaviour<ProfileLoader>.Instance.Active;
      Profile filed = new Profile(profileId);
      filed.Load();
      active.CopyFrom(filed);
      active.Save();
      Scenes.Reload();
   }
}
