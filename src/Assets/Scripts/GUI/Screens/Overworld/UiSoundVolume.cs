/*
 * Binds the options panel's mute toggles and volume sliders to the active global settings.
 * OnEnable copies the stored values into the controls and attaches listeners. OnDisable detaches
 * them, saves, and drops the settings reference. Each user change writes its setting and saves
 * immediately, and turning a mute toggle on makes its slider non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSoundVolume : MonoBehaviour 
{
	[SerializeField] Toggle MuteSoundRef;
	[SerializeField] Toggle MuteMusicRef;
	[SerializeField] Slider VolumeSoundRef;
	[SerializeField] Slider VolumeMusicRef;

	GlobalSettings settings;
	bool isEnabling;

	private void OnEnable()
	{
		settings = GlobalBehaviour<SettingsLoader>.Instance.Active;
		// Toggle states are set before their listeners are added, so loading them does not write
		// back to the settings.
		MuteSoundRef.isOn = settings.SoundMuted.Value;
		MuteMusicRef.isOn = settings.MusicMuted.Value;
		MuteSoundRef.onValueChanged.AddListener(MuteSoundRef_OnValueChanged);
		MuteMusicRef.onValueChanged.AddListener(MuteMusicRef_OnValueChanged);
		VolumeSoundRef.interactable = !settings.SoundMuted.Value;
		VolumeMusicRef.interactable = !settings.MusicMuted.Value;

		// The slider listeners are attached before the values are assigned, so assigning them
		// fires the callbacks; isEnabling makes those callbacks skip writing and saving.
		isEnabling = true;
		VolumeSoundRef.onValueChanged.AddListener(VolumeSoundRef_OnValueChanged);
		VolumeMusicRef.onValueChanged.AddListener(VolumeMusicRef_OnValueChanged);
		VolumeSoundRef.value = settings.SoundVolume.Value;
		VolumeMusicRef.value = settings.MusicVolume.Value;
		isEnabling = false;
	}

	private void OnDisable()
	{
		MuteSoundRef.onValueChanged.RemoveListener(MuteSoundRef_OnValueChanged);
		MuteMusicRef.onValueChanged.RemoveListener(MuteMusicRef_OnValueChanged);
		VolumeSoundRef.onValueChanged.RemoveListener(VolumeSoundRef_OnValueChanged);
		VolumeMusicRef.onValueChanged.RemoveListener(VolumeMusicRef_OnValueChanged);

		// Saves once more on close, whatever the last change was.
		settings.Save();
		settings = null;
	}

	private void MuteSoundRef_OnValueChanged(bool muted)
	{
		settings.SoundMuted.Value = muted;
		settings.Save();
		VolumeSoundRef.interactable = !muted;
	}

	private void MuteMusicRef_OnValueChanged(bool muted)
	{
		settings.MusicMuted.Value = muted;
		settings.Save();
		VolumeMusicRef.interactable = !muted;
	}

	private void VolumeSoundRef_OnValueChanged(float volume) {
		if(!isEnabling) {
			// The slider's float is truncated, so 42.7 is stored as 42.
			settings.SoundVolume.Value = (int)volume;
			settings.Save();
		}
	}

	private void VolumeMusicRef_OnValueChanged(float volume) {
		if(!isEnabling) {
			settings.MusicVolume.Value = (int)volume;
			settings.Save();
		}
	}
}
