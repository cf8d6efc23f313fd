/*
 * Plays sounds through one AudioSource per SoundList entry, addressed by the enum's integer value,
 * and sets audio mixer volume and pitch. A parallel list of fade directions lets a fade coroutine
 * stop once a later play, stop or fade on the same sound replaces its direction. Each frame the
 * master pitch follows the time scale, and UpdateSettings maps saved player settings onto the
 * mixer volumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;
    public AudioMixer MainAudioMixer;

    /// <summary>
    /// Indexed by (int)SoundList, so its order must match the enum, one source per entry.
    /// </summary>
    public List<AudioSource> SourceList = new List<AudioSource>();
    /// <summary>
    /// Sized in Awake to match SourceList; records which fade, if any, owns each source.
    /// </summary>
    private List<Directions> WantedFadeDirection = new List<Directions>();

    public enum Directions
    {
        In,
        Out,
        None
    }

    public enum SoundList
    {
        MenuMusic,
        MenuButtonClick,
        MenuButtonDeny,
        MenuPlaneUnlocked,
        Crash2,
        CrashWater,
        TypeWriter,
        GearUp,
        GearDown,
        Touch,
        Alarm1,
        Alarm2,
        Seatbelt,
        FireAlarm,
        FlightSlope,
        PullUpWarn,
        TerrainWarn,
        WindShear,
        TooFast,
        LandingSoonAnnouncement,
        TouchMetal,
        ScrapeGround,
        PilotVoiceLongIsland,
        PilotVoicePrepareCabin,
        PilotVoiceThankPassengers,
        PilotVoiceWeather,
        Switch,
        ButtonClick,
        Windscreen,
        Thunder1,
        Thunder2,
        QuickTap,
        QuickSwish,
        Click,
        Explosion1,
        Explosion2,
        Explosion3,
        WaterCrash,
        ClockAlarm,
        RainLoop,
        PilotLandingInbound,
        RadioChatter1,
        RadioChatter2,
        RadioChatter3,
        RadioChatter4,
        RadioChatter5,
        RadioChatter6,
        RadioChatter7,
        RadioChatter8,
        RadioChatter9,
        RadioChatter10,
        StarCollected,
        WaypointCollected,
        WaterSpray
    }

    // Private
    private void Awake()
    {
        Instance = this;

        for(int i = 0; i < SourceList.Count; i++)
        {
            WantedFadeDirection.Add(Directions.None);
        }
    }

    private void Update()
    {
        // Slow or fast motion shifts master pitch, clamped to 0.5..2, so time scale 0.25 gives
        // 0.5; normal speed and pause (scale 0) keep pitch 1.
        if(Time.timeScale != 1f && Time.timeScale != 0f)
        {
            MainAudioMixer.SetFloat("MasterPitch", Mathf.Clamp(Time.timeScale, 0.5f, 2f));
        }
        else
        {
            MainAudioMixer.SetFloat("MasterPitch", 1f);
        }
    }

    public void UpdateMusicPitch()
    {
        // Music pitch rises from 1 with no stars to 1.5 with all of them; 30 of 60 stars gives
        // 1.25.
        MainAudioMixer.SetFloat("MusicPitch", (Mathf.InverseLerp(0, GameManager.Instance.TotalStarsPossible, GameManager.Instance.TotalStarsEarned) * 0.5f) + 1f);
    }


    public void UpdateSettings()
    {
        SettingsStore Settings = SaveDataManager.Instance.PlayerSettings;

        // Values are decibels with -80 as the mute level. Sliders map 0..1 onto -20..0 dB, so 0.5
        // gives -10 dB; a disabled channel or a zero slider drops to -80.
        MainAudioMixer.SetFloat("MasterVolume", Settings.SoundEnabled ? 0f : -80f);
        MainAudioMixer.SetFloat("MusicVolume", (Settings.SoundMusicEnabled && Settings.SoundMusicVolume > 0f) ? Mathf.Lerp(-20f, 0f, Settings.SoundMusicVolume) : -80f);
        MainAudioMixer.SetFloat("EffectVolume", (Settings.SoundEffectsEnabled && Settings.SoundEffectsVolume > 0f) ? Mathf.Lerp(-20f, 0f, Settings.SoundEffectsVolume) : -80f);
        MainAudioMixer.SetFloat("RadioChatterVolume", (Settings.RadioChatterEnabled && Settings.RadioChatterVolume > 0f) ? Mathf.Lerp(-20f, 0f, Settings.RadioChatterVolume) : -80f);
    }

    /// <summary>
    /// Plays a chatter on the radio if the user has chatter enabled
    /// </summary>
    public void PlayChatter()
    {
        if (!SaveDataManager.Instance.PlayerSettings.RadioChatterEnabled)
            return;

        // Integer Random.Range excludes the upper bound, giving 0..9, one per chatter clip.
        int Chosen = Random.Range(0, 10);

        switch (Chosen)
        {
            case 0: PlaySound(SoundManager.SoundList.RadioChatter1); break;
            case 1: PlaySound(SoundManager.SoundList.RadioChatter2); break;
            case 2: PlaySound(SoundManager.SoundList.RadioChatter3); break;
            case 3: PlaySound(SoundManager.SoundList.RadioChatter4); break;
            case 4: PlaySound(SoundManager.SoundList.RadioChatter5); break;
            case 5: PlaySound(SoundManager.SoundList.RadioChatter6); break;
            case 6: PlaySound(SoundManager.SoundList.RadioChatter7); break;
            case 7: PlaySound(SoundManager.SoundList.RadioChatter8); break;
            case 8: PlaySound(SoundManager.SoundList.RadioChatter9); break;
            case 9: PlaySound(SoundManager.SoundList.RadioChatter10); break;
        }
    }

    /// <summary>
    /// Stops all chats currently playing
    /// </summary>
    public void StopChatter()
    {
        StopSound(SoundManager.SoundList.RadioChatter1);
        StopSound(SoundManager.SoundList.RadioChatter2);
        StopSound(SoundManager.SoundList.RadioChatter3);
        StopSound(SoundManager.SoundList.RadioChatter4);
        StopSound(SoundManager.SoundList.RadioChatter5);
        StopSound(SoundManager.SoundList.RadioChatter6);
        StopSound(SoundManager.SoundList.RadioChatter7);
        StopSound(SoundManager.SoundList.RadioChatter8);
        StopSound(SoundManager.SoundList.RadioChatter9);
        StopSound(SoundManager.SoundList.RadioChatter10);
    }

    // Sound play commands
    public void PlaySound(SoundList RequestedSound, float Pitch = 1f, float Volume = 1f, bool Loop = false)
    {
        AudioSource targetSource = SourceList[(int)RequestedSound];
        // Clearing the direction makes any running fade on this sound quit at its next check, so a
        // direct play wins over it.
        WantedFadeDirection[(int)RequestedSound] = Directions.None;

        targetSource.loop = Loop;
        targetSource.pitch = Pitch;
        targetSource.volume = Volume;
        targetSource.Play();
    }

    public void StopSound(SoundList RequestedSound)
    {
        AudioSource targetSource = SourceList[(int)RequestedSound];
        // Also ends any running fade on this sound.
        WantedFadeDirection[(int)RequestedSound] = Directions.None;
        targetSource.Stop();
    }

    /// <summary>
    /// Keeps the source's current loop setting.
    /// </summary>
    public void AdjustSound(SoundList RequestedSound, float Pitch = 1f, float Volume = 1f)
    {
        AudioSource targetSource = SourceList[(int)RequestedSound];
        AdjustSound(RequestedSound, Pitch, Volume, targetSource.loop);
    }

    public void AdjustSound(SoundList RequestedSound, float Pitch, float Volume, bool Loop)
    {
        AudioSource targetSource = SourceList[(int)RequestedSound];

        targetSource.pitch = Pitch;
        targetSource.volume = Volume;
        targetSource.loop = Loop;
    }

    public void FadeOutAudio(SoundList RequestedSound, bool StopWhenDone = false)
    {
        // Does nothing for a source that is not playing.
        if (SourceList[(int)RequestedSound].isPlaying == false)
            return;

        StartCoroutine(FadeAudio(RequestedSound, true, StopWhenDone));
    }

    public void FadeInAudio(SoundList RequestedSound, float Pitch = 1f, float Volume = 1f, bool Loop = false)
    {
        AudioSource targetSource = SourceList[(int)RequestedSound];

        // A silent source starts at volume 0 and loops as asked; one already playing fades up from
        // its current volume.
        if (!targetSource.isPlaying)
        {
            PlaySound(RequestedSound, Pitch, 0f, Loop);
        }

        StartCoroutine(FadeAudio(RequestedSound, false, false));
    }

    public Directions GetWantedFadeDirection(SoundList RequestedSound)
    {
        return WantedFadeDirection[(int)RequestedSound];
    }

    /// <summary>
    /// Steps volume by 0.3 per unscaled second, so a full fade takes about 3.3 s whatever the time
    /// scale, and each step resets pitch to 1. The loop ends at 0 or 1, or when another call
    /// changes this sound's direction; only a fade still owning the direction stops the source and
    /// clears the flag.
    /// </summary>
    private IEnumerator FadeAudio(SoundList RequestedSound, bool FadeOut = true, bool StopWhenDone = false)
    {
        WantedFadeDirection[(int)RequestedSound] = (FadeOut ? Directions.Out : Directions.In);

        float WantedVolume = SourceList[(int)RequestedSound].volume;

        while ((FadeOut && WantedVolume > 0f || !FadeOut && WantedVolume < 1f) && GetWantedFadeDirection(RequestedSound) == (FadeOut ? Directions.Out : Directions.In))
        {
            WantedVolume += (FadeOut ? -1f : 1f) * (Time.unscaledDeltaTime * 0.3f);
            WantedVolume = Mathf.Clamp(WantedVolume, 0f, 1f);

            AdjustSound(RequestedSound, 1f, WantedVolume);

            yield return null;
        }

        if (GetWantedFadeDirection(RequestedSound) == (FadeOut ? Directions.Out : Directions.In))
        {
            if (StopWhenDone)
                StopSound(RequestedSound);

            WantedFadeDirection[(int)RequestedSound] = Directions.None;
        }
    }

    /// <summary>
    /// Fully mutes the sound, used for testing
    /// </summary>
    public void TempMuteSound()
    {
        // Touches master volume only; the other channels keep their settings.
        MainAudioMixer.SetFloat("MasterVolume", -80f);
    }

    public void TempUnmuteSound()
    {
        // Restores master volume from the saved settings only.
        MainAudioMixer.SetFloat("MasterVolume", SaveDataManager.Instance.PlayerSettings.SoundEnabled ? 0f : -80f);
    }
}
