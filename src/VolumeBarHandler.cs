/*
 * Binds a scroll bar to either the music or the effects volume. On enable it loads the saved value
 * into the bar. From then on, OnVolumeChanged passes bar changes to the game manager.
 */
using UnityEngine;

public class VolumeBarHandler : MonoBehaviour
{
	public enum VolumeBarMode
	{
		Music,
		SFX
	}

	public VolumeBarMode SelectedMode;
	private UIScrollBar SelfBar;

	//to prevent the game from changing volumes without the user moving the scroll bar
	private bool HasSettingsLoaded = false;

	void Awake () {
		SelfBar = GetComponent<UIScrollBar> ();
	}

	void OnEnable ()
	{
		switch (SelectedMode) {
		case VolumeBarMode.Music:
			SelfBar.value = SaveDataManager.Instance.PlayerSettings.SoundMusicVolume;
			break;
		case VolumeBarMode.SFX:
			SelfBar.value = SaveDataManager.Instance.PlayerSettings.SoundEffectsVolume;
			break;
		}
		// Because the flag is set only after the bar is assigned, a change event raised by that
		// first assignment is ignored.
		HasSettingsLoaded = true;
	}
	
	public void OnVolumeChanged ()
	{
		if (!HasSettingsLoaded)
			return;
		switch (SelectedMode) {
		case VolumeBarMode.Music:
			GameManager.Instance.SetSoundMusicVolume (SelfBar.value);
			break;
		case VolumeBarMode.SFX:
			GameManager.Instance.SetSoundEffectsVolume (SelfBar.value);
			break;
		}
	}
}
