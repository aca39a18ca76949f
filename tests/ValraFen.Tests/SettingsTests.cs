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

    private static T Option<T>(string name) where T : Component
    {
        return Host.Find("Canvas/ScrDebug/" + name).GetComponent<T>();
    }

    private static void OpenDebugInALevel()
    {
        EngineLoop.Reset();
        SceneManager.LoadScene(Scenes.Gameplay);
        EngineLoop.Run(0.5f);
        Host.Execute("click Canvas/Hud/Debug");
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
    public void DebugOptionsInALevelAreSavedWhenTheirScreenClosesAndLoadedWhenItOpens()
    {
        OpenDebugInALevel();
        Host.Execute("click Canvas/ScrDebug/Bool");
        Host.Execute("type Canvas/ScrDebug/Float/Input 0.5");
        Host.Execute("slide Canvas/ScrDebug/Int 7");
        Host.Execute("click Canvas/ScrDebug/Group/Toggle1");
        Host.Execute("click Canvas/ScrDebug/Close");

        OpenDebugInALevel();
        Assert.Equal((true, 0.5f, 7, 1), (Option<DebugBool>("Bool").Value, Option<DebugFloat>("Float").Value, Option<DebugInt>("Int").Value, Option<DebugToggleGroup>("Group").Value));
        Assert.True(Option<Toggle>("Bool").isOn && Option<Slider>("Float").value == 0.5f && Option<InputField>("Int/Input").text == "7");
        Assert.True(Option<Toggle>("Group/Toggle1").isOn && !Option<Toggle>("Group/Toggle0").isOn);
    }
}
