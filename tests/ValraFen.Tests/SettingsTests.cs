using System.Collections.Generic;
using DarkTonic.MasterAudio;
using PlatformServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : EngineTest
{
    public SettingsTests()
    {
        Host.RegisterScenes();
        SignInService.SignOut();
    }

    private static void OpenSettings()
    {
        EngineLoop.Reset();
        SceneManager.LoadScene(Scenes.MainMenu);
        EngineLoop.Run(2f);
        ScreenMgrMenu.Instance.Settings_OnClicked();
    }

    private static T Ui<T>(string name) where T : Component
    {
        return Host.Find("Canvas/ScrSettings/" + name).GetComponent<T>();
    }

    [Fact]
    public void VolumeAndMuteReachMasterAudioAndComeBack()
    {
        OpenSettings();
        Host.Execute("slide Canvas/ScrSettings/SoundVolume 40");
        Host.Execute("click Canvas/ScrSettings/MuteMusic");
        Assert.Equal((0.4f, true, 1f, false), (MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistsMuted, MasterAudio.PlaylistMasterVolume, MasterAudio.MixerMuted));

        MasterAudio.MasterVolumeLevel = 1f;
        MasterAudio.PlaylistsMuted = false;
        OpenSettings();
        Assert.Equal((0.4f, true), (MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistsMuted));
        Assert.Equal((40f, true), (Ui<Slider>("SoundVolume").value, Ui<Toggle>("MuteMusic").isOn));
    }

    [Fact]
    public void ServicesButtonTogglesTheConnectionAndStartUpHonoursDisabled()
    {
        OpenSettings();
        Assert.True(SignInService.SignedIn && Ui<Button>("Achievements").interactable);
        Host.Execute("click Canvas/ScrSettings/Services");
        Assert.False(SignInService.SignedIn || Ui<Button>("Achievements").interactable || !PrivevioGameServices.Disabled);

        OpenSettings();
        Assert.False(SignInService.SignedIn || Ui<Button>("Achievements").interactable);
        Assert.True(Host.Find("Canvas/ScrSettings/ServicesOff").activeSelf);
        Host.Execute("click Canvas/ScrSettings/Services");
        Assert.True(SignInService.SignedIn && Ui<Button>("Achievements").interactable && !PrivevioGameServices.Disabled);
    }

    [Fact]
    public void DebugWidgetsKeepWhatTheirUiSetThroughSaveAndLoad()
    {
        StoryTests.Map(p => p.StoryShown.Value = 0);
        Host.Execute("click Canvas/Overlays/Debug");
        DebugInt n = Host.Find("Canvas/ScrDebug/LevelUnlocked").GetComponent<DebugInt>();
        GameObject root = new GameObject("Options");
        root.SetActive(false);
        Toggle flag = Build.Go("Toggle", root.transform).AddComponent<Toggle>();
        InputField input = Build.Go("Input", root.transform).AddComponent<InputField>();
        ToggleGroup group = root.AddComponent<ToggleGroup>();
        List<Toggle> modes = new List<Toggle>();
        for (int i = 0; i < 3; ++i)
        {
            modes.Add(Build.Set(Build.Go("Mode" + i, root.transform).AddComponent<Toggle>(), "toggleGroup", group));
        }
        DebugBool b = Build.Add<DebugBool>("Bool", root.transform, "ToggleRef", flag);
        DebugFloat f = Build.Add<DebugFloat>("Float", root.transform, "SliderRef", root.AddComponent<Slider>(), "InputRef", input);
        DebugToggleGroup g = Build.Add<DebugToggleGroup>("Group", root.transform, "ToggleGroupRef", group, "Toggles", modes);
        root.SetActive(true);
        EngineLoop.Step();

        flag.isOn = true;
        input.onEndEdit.Invoke("0.5");
        modes[2].isOn = true;
        n.SliderRef.value = 7;
        EngineLoop.Step();
        ISavable[] all = { b, f, g, n };
        System.Array.ForEach(all, w => w.Save());
        flag.isOn = false;
        f.SliderRef.value = 0.25f;
        modes[1].isOn = true;
        n.InputRef.onEndEdit.Invoke("3");
        EngineLoop.Step();
        Assert.Equal((false, 0.25f, 1, 3), (b.Value, f.Value, g.Value, n.Value));
        System.Array.ForEach(all, w => w.Load());
        Assert.Equal((true, 0.5f, 2, 7), (b.Value, f.Value, g.Value, n.Value));
        Assert.True(modes[2].isOn && !modes[1].isOn && input.text == "0.5" && n.SliderRef.value == 7);
    }
}
