/*
 * Mirrors the active global settings into MasterAudio: sound volume and mute drive the master
 * mixer, and music volume and mute drive the playlists. Start wires up at once if settings are
 * already loaded, otherwise it waits for the loader's active-changed event. OnDestroy removes the
 * four setting change handlers when a loader and its active settings still exist.
 */
using UnityEngine;

public class SoundVolume : MonoBehaviour
{
	private void Start()
	{
		if(GlobalBehaviour<SettingsLoader>.Instance.Active != null)
			Settings_OnActiveChanged();
		else
			GlobalBehaviour<SettingsLoader>.Instance.OnActiveChanged += Settings_OnActiveChanged;
	}

	private void OnDestroy()
	{
		if(GlobalBehaviour<SettingsLoader>.HasInstance)
		{
			GlobalSettings settings = GlobalBehaviour<SettingsLoader>.Instance.Active;
			if(settings != null)
			{
				settings.SoundVolume.OnChanged	-= SoundVolume_OnChanged;
				settings.SoundMuted.OnChanged	-= SoundMuted_OnChanged;
				settings.MusicVolume.OnChanged	-= MusicVolume_OnChanged;
				settings.MusicMuted.OnChanged	-= MusicMuted_OnChanged;
			}
		}
	}

	private void Settings_OnActiveChanged()
	{
		GlobalSettings settings = GlobalBehaviour<SettingsLoader>.Instance.Active;

		settings.SoundVolume.OnChanged	+= SoundVolume_OnChanged;
		settings.SoundMuted.OnChanged	+= SoundMuted_OnChanged;
		// Each handler is called once right after subscribing, so MasterAudio matches the stored
		// values without waiting for a change.
		SoundVolume_OnChanged(settings.SoundVolume.Value);
		SoundMuted_OnChanged(settings.SoundMuted.Value);

		settings.MusicVolume.OnChanged	+= MusicVolume_OnChanged;
		settings.MusicMuted.OnChanged	+= MusicMuted_OnChanged;
		MusicVolume_OnChanged(settings.MusicVolume.Value);
		MusicMuted_OnChanged(settings.MusicMuted.Value);
	}

	/// <summary>
	/// Settings hold volume as an integer scaled by 100, so 75 becomes 0.75 for MasterAudio.
	/// </summary>
	private void SoundVolume_OnChanged(int volume)	{ DarkTonic.MasterAudio.MasterAudio.MasterVolumeLevel = volume / 100f; }
	private void SoundMuted_OnChanged(bool muted)	{ DarkTonic.MasterAudio.MasterAudio.MixerMuted = muted; }
	private void MusicVolume_OnChanged(int volume)	{ DarkTonic.MasterAudio.MasterAudio.PlaylistMasterVolume = volume / 100f; }
	private void MusicMuted_OnChanged(bool muted)	{ DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = muted; }
}
