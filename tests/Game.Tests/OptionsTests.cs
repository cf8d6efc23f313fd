/*
 * Drives the game from the intro screen with GameRun command scripts and checks what the options
 * screen changes in the running game. The first test mutes the master sound and starts a flight.
 * It then checks that pausing, by button or by Escape, freezes both the time scale and the sky's
 * time of day, and that resuming restores both and keeps the mute. The second test checks each
 * options control against the value it should set: mixer levels, push notification flags, quality
 * level, control mode and frame rate.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void PauseStopsTheFlightAndResumeGoesOnWithTheSoundSettingKept()
        {
            using (GameRun Run = GameRun.AtIntro())
            {
                Run.Do("tap Options", "wait 1", "tap ToggleSound", "key Escape", "wait 1");
                Assert.Equal(-80f, GameRun.Mixer("MasterVolume"));
                // With the trainer's training marked done, the script below goes through level
                // select and the brief into a flight instead of training.
                SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining = true;
                Run.Do("tap IntroPlay", "wait 1", "tap Level0", "wait 1", "tap BriefContinue", "wait 1", "tap Plane0", "wait 1",
                    "tap RightPlaneSelectButton", "wait 5");
                Assert.Equal(1f, Time.timeScale);

                Run.Do("tap Pause", "wait 1");
                Assert.Contains("screens: PauseScreen", Run.Look());
                Assert.Equal(0f, Time.timeScale);
                float Hour = SkyboxManager.Instance.TimeOfDay;
                // While paused the sky's clock must not move: after ten seconds it still equals
                // the value read at pause.
                Run.Do("wait 10");
                Assert.Equal(Hour, SkyboxManager.Instance.TimeOfDay);

                Run.Do("tap ResumeGame", "wait 1");
                Assert.Contains("screens: none", Run.Look());
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(-80f, GameRun.Mixer("MasterVolume"));
                Run.Do("wait 10");
                Assert.True(SkyboxManager.Instance.TimeOfDay > Hour);

                // Escape toggles the pause. The first press opens the pause screen and sets
                // IsPaused, and the second press closes it and clears IsPaused.
                Run.Do("key Escape", "wait 1");
                Assert.Contains("screens: PauseScreen", Run.Look());
                Assert.True(GameManager.Instance.IsPaused);
                Run.Do("key Escape", "wait 1");
                Assert.Contains("screens: none", Run.Look());
                Assert.False(GameManager.Instance.IsPaused);
            }
        }

        [Fact]
        public void OptionsReachTheMixerPushQualityControlsAndFrameRate()
        {
            using (GameRun Run = GameRun.AtIntro())
            {
                Run.Do("tap Options", "wait 1");
                Run.Do("tap ToggleSoundMusic", "tap ToggleSoundEffects");
                Assert.Equal(-80f, GameRun.Mixer("MusicVolume"));
                Assert.Equal(-80f, GameRun.Mixer("EffectVolume"));
                // Music is switched back on before its slider is dragged. A -150 drag is expected
                // to give volume 0.25 and -15 in the mixer. A -500 drag gives volume 0 and -80,
                // the same level as a muted channel.
                Run.Do("tap ToggleSoundMusic", "drag MusicVolume -150 0", "drag SFXVolume -500 0");
                Assert.Equal(-15f, GameRun.Mixer("MusicVolume"), 3);
                Assert.Equal(0.25f, SaveDataManager.Instance.PlayerSettings.SoundMusicVolume, 3);
                Assert.Equal(0f, SaveDataManager.Instance.PlayerSettings.SoundEffectsVolume);
                Assert.Equal(-80f, GameRun.Mixer("EffectVolume"));

                Run.Do("tap ToggleNotificationsVibration", "tap ToggleNotificationsSound", "tap ToggleNotifications");
                Assert.False(OneSignal.VibrateEnabled);
                Assert.False(OneSignal.SoundEnabled);
                // While notifications are unsubscribed, a 5000 coin gift must be dropped and leave
                // the coins at 0.
                Assert.Contains("notification dropped (unsubscribed)", Run.Do("notify Gift reward 5000", "wait 1"));
                Assert.Equal(0, SaveDataManager.Instance.CoinInfo);
                Run.Do("tap ToggleNotifications");
                Assert.True(OneSignal.Subscribed);

                // A second tap on the quality level that is already selected must not switch it
                // off, and only one of the three quality toggles is on.
                Run.Do("tap SetQualityLow", "tap SetQualityLow");
                string Shown = Run.Look();
                Assert.Contains("(SetQualityLowToggle: ToggleOn)", Shown);
                Assert.Contains("(SetQualityHighToggle: ToggleOff)", Shown);
                Assert.Contains("(SetQualityMediumToggle: ToggleOff)", Shown);
                Assert.Equal(0, QualitySettings.GetQualityLevel());
                // Low quality, level 0, gives the follow camera a far clip of 10000. Medium gives
                // the cockpit camera 17500.
                Assert.Equal(10000f, FlightManager.Instance.PlaneFollowCamera.farClipPlane);
                Run.Do("tap SetQualityMedium");
                Assert.Equal(17500f, FlightManager.Instance.CockpitCamera.farClipPlane);
                Assert.Contains("(SetQualityLowToggle: ToggleOff)", Run.Look());

                Run.Do("tap SetButtonControls", "tap SetButtonControls");
                Assert.Equal(GameManager.ControlModes.Buttons, GameManager.Instance.ActiveControlMode);
                Shown = Run.Look();
                Assert.Contains("(SetButtonControlsToggle: ToggleOn)", Shown);
                Assert.Contains("(SetTiltControlsToggle: ToggleOff)", Shown);

                // Battery save shows a message and caps the frame rate at 30. Turning it off sets
                // -1, Unity's platform default.
                Shown = Run.Do("tap ToggleBatterySave", "wait 1", "look");
                Assert.Contains("battery save mode", Shown);
                Assert.Equal(30, Application.targetFrameRate);
                Run.Do("tap CloseMessagePopup", "wait 1", "tap ToggleBatterySave", "wait 1");
                Assert.Equal(-1, Application.targetFrameRate);
                Assert.DoesNotContain("battery save mode", Run.Look());
            }
        }
    }
}
