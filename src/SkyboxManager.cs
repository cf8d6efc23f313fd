/*
 * Drives a skybox mesh whose material blends two sky textures, plus the rain, lightning and
 * thunder that go with it. Each in-game or loading frame advances a 24-hour clock. It then picks
 * the from/to texture pair and blend factor for the current phase, and pushes blending and
 * brightness to the material at throttled frame rates. Outside play it holds the menu sky at full
 * brightness. SetWeather rolls a rain strength that scales particle rates, rain volume and
 * dimming, and thunderstorm frames may start a lightning coroutine that briefly raises the
 * brightness sent to the material and to UnlitManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SkyboxManager : MonoBehaviour {

    // Public Singleton
    public static SkyboxManager Instance;


    /*
     * Clouds rotation
     */
    /// <summary>
    /// The speed in degrees per second at which the clouds rotate on their own
    /// </summary>
    public float RotationSpeed;

    /*
    * Weather system
    */
    public float TimeProgressionSpeed = 0.05f;

    public ParticleSystem RainWorld;
    public ParticleSystem Lightning;

    /// <summary>
    /// Cached emission handles; writing through these structs changes the particle systems they
    /// came from.
    /// </summary>
    private ParticleSystem.EmissionModule RainWorldEmission;
    private ParticleSystem.EmissionModule LightningEmission;


    public List<ParticleSystem> RainSplashControllers = new List<ParticleSystem>();
    /// <summary>
    /// Filled in Awake in the same order as RainSplashControllers; systems added to that list
    /// afterwards get no handle.
    /// </summary>
    private List<ParticleSystem.EmissionModule> RainSplashControllersEmission = new List<ParticleSystem.EmissionModule>();

    /*
     * Skybox handling between states
     */
    public Texture2D MenuSky;
    /// <summary>
    /// Phases form a ring: each phase's texture is the from texture and the next phase's the to
    /// texture, with night leading back to morning.
    /// </summary>
    public Texture2D MorningSky, MidDaySky, AfternoonSky, DuskSky, NightSky;

    /// <summary>
    /// Frames between unforced pushes of _Lighting and _Blending; forced calls ignore these
    /// counters.
    /// </summary>
    public int LightingUpdateRate = 60;
    public int BlendingUpdateRate = 10;

    private MeshRenderer SelfRenderer;
    private Material CachedMaterial;

    /// <summary>
    /// Current time we are at in the day
    /// </summary>
    public float TimeOfDay;

    private int FramesSinceLastLightingUpdate;
    private int FramesSinceLastBlendingUpdate;

    /// <summary>
    /// Blend factor 0..1 between the from and to textures, recomputed by UpdateTimeOfDay.
    /// </summary>
    private float BlendingValue;
    private float LightingValue;
    /// <summary>
    /// Flash level 0..1 stepped by DoLightningStrike; adds up to 0.5 to the pushed brightness.
    /// </summary>
    private float LightningStage;
    private bool LightningUpwards = true;
    /// <summary>
    /// Peaks reached in the current strike; the strike ends after two.
    /// </summary>
    private int LightningNumCompleted;

    /// <summary>
    /// Seconds before another thunder sound may play; it does not hold back the flash itself.
    /// </summary>
    private float LightningCooldown;

    private float CurRainStrength;

    public LevelManager.WeatherStates CurrentWeatherState { get; private set; }

    /// <summary>
    /// Accumulated local rotation; the yaw grows here rather than being read back from the
    /// transform.
    /// </summary>
    private Vector3 LocalRot;


    // Private

    #region Skybox Handling

    private void Awake()
    {
        Instance = this;

        SelfRenderer = this.GetComponent<MeshRenderer>();
        // Reading material gives this renderer its own instance, so the SetFloat and SetTexture
        // calls below touch only this skybox.
        CachedMaterial = SelfRenderer.material;

        // A different shader is only logged; setup continues and later calls still write _MainTex,
        // _NextTex, _Blending and _Lighting.
        if(CachedMaterial.shader.name != "Unlit/TextureFakeLightingSkybox")
        {
            Debug.LogError("Skybox is using incorrect shader!");
        }


        RainWorldEmission = RainWorld.emission;
        
        foreach(ParticleSystem system in RainSplashControllers)
        {
            RainSplashControllersEmission.Add(system.emission);
        }


        LightningEmission = Lightning.emission;

        LocalRot = this.transform.localEulerAngles;
    }

    private void Update()
    {
        if(RotationSpeed > 0f)
        {
            // A fresh 0 to 0.4 degree-per-second jitter each frame, so RotationSpeed 2 turns the
            // clouds at 2 to 2.4 degrees per second.
            float Offset = Random.Range(0f, 0.4f);
            LocalRot = new Vector3(LocalRot.x, LocalRot.y + (RotationSpeed + Offset) * Time.deltaTime, LocalRot.z);
            this.transform.localEulerAngles = LocalRot;
        }


        // The clock and weather run while loading as well as in game; every other state shows the
        // menu sky.
        if(LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame || LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Loading)
        {
            // Handle Timing
            UpdateTimeOfDay();

            // Handle Weather
            if(CurrentWeatherState == LevelManager.WeatherStates.ThunderStorms)
            {
                LightningCooldown = LightningCooldown - Time.deltaTime <= 0f ? 0f : LightningCooldown - Time.deltaTime;

                // The roll rounds to 0 only below 0.5, so at rain strength 1 the range is 0..200
                // and the chance is 1 in 400 per frame; at 0.6 the range is 0..280, about 1 in
                // 560.
                if (Mathf.RoundToInt(Random.Range(0f, (1f + (1f - CurRainStrength)) * 200f)) == 0)
                {
                    if(LightningCooldown <= 0f)
                    {
                        // Four in five sounds are Thunder1 with an 8 s cooldown, the rest Thunder2
                        // with 6 s.
                        if(Random.Range(0,5) != 0)
                        {
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.Thunder1);
                            LightningCooldown = 8f;
                        }
                        else
                        {
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.Thunder2);
                            LightningCooldown = 6f;
                        }
                    }

                    // The flash resets and a new coroutine starts on every successful roll, even
                    // during cooldown; all running strikes step these same shared fields.
                    LightningStage = 0f;
                    LightningUpwards = true;
                    LightningNumCompleted = 0;

                    LightningEmission.enabled = true;
                    Lightning.Play(true);

                    // Rise speed 15..25 per second reaches full flash in about 0.04 to 0.07 s;
                    // fall speed 0.5..7 fades it in about 0.14 to 2 s.
                    StartCoroutine(DoLightningStrike(Random.Range(15f, 25f), Random.Range(0.5f, 7f)));
                }
            }
        }
        else
        {
            // Outside play: base brightness 1, blending 0 and the menu texture as the from
            // texture, forced every frame.
            LightingValue = 1f;
            BlendingValue = 0f;

            UpdateBlending(true);
            UpdateLighting(true);

            SetFromTexture();
        }
    }

    /// <summary>
    /// Skips the level lookup; a level id of 0 or below still forces Sunny.
    /// </summary>
    public void SetWeather(LevelManager.WeatherStates WeatherOveride)
    {
        CurrentWeatherState = WeatherOveride;
        SetWeather(true);
    }

    public void SetWeather(bool WeatherOveride = false)
    {
        if (LevelManager.Instance.ActiveLevelID > 0)
        {
            if (!WeatherOveride)
                CurrentWeatherState = LevelManager.Instance.Levels[LevelManager.Instance.ActiveLevelID].Weather;
        }
        else
        {
            // Level ids 0 and below always get Sunny, even when a state was passed in.
            CurrentWeatherState = LevelManager.WeatherStates.Sunny;
        }


        // Strength is re-rolled on every call, so the same state can give a different rain
        // density, volume and dimming.
        switch (CurrentWeatherState)
        {
            case LevelManager.WeatherStates.Sunny:
            case LevelManager.WeatherStates.Clear:
            case LevelManager.WeatherStates.Cloudy:
            default:
                CurRainStrength = 0f;
                break;
            case LevelManager.WeatherStates.MinRain:
                CurRainStrength = Random.Range(0.01f, 0.2f);
                break;
            case LevelManager.WeatherStates.MidRain:
                CurRainStrength = Random.Range(0.2f, 0.4f);
                break;
            case LevelManager.WeatherStates.HeavyRain:
                CurRainStrength = Random.Range(0.4f, 0.6f);
                break;
            case LevelManager.WeatherStates.ThunderStorms:
                CurRainStrength = Random.Range(0.6f, 1f);
                break;
        }

        if (CurRainStrength > 0f)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundList.RainLoop, 1f, CurRainStrength, true);
        }
        else
        {
            SoundManager.Instance.StopSound(SoundManager.SoundList.RainLoop);
        }

        RainWorldEmission.enabled = CurRainStrength > 0f;

        // Rain emits 2000 particles per unit strength and splashes 50, so strength 0.5 gives 1000
        // and 25. With no rain the rates stay as they were and only emission is turned off.
        if (CurRainStrength > 0f)
            RainWorldEmission.rate = new ParticleSystem.MinMaxCurve(CurRainStrength * 2000f);

        for (int i = 0; i < RainSplashControllersEmission.Count; i++)
        {
            ParticleSystem.EmissionModule SplashEmission = RainSplashControllersEmission[i];
            SplashEmission.enabled = CurRainStrength > 0f;

            if (CurRainStrength > 0f)
                SplashEmission.rate = new ParticleSystem.MinMaxCurve(CurRainStrength * 50f);
        }
    }

    /// <summary>
    /// One strike is two flashes: the stage rises at UpSpeed per second to 1, falls at DownSpeed to
    /// 0, then rises again until it has peaked twice. The loop also ends as soon as the state
    /// leaves Ingame, which includes Loading.
    /// </summary>
    private IEnumerator DoLightningStrike(float UpSpeed, float DownSpeed)
    {
        while(LightningStage > 0f || LightningUpwards || LightningNumCompleted < 2)
        {
            if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
                break;

            LightningStage += (LightningUpwards ? UpSpeed : -DownSpeed) * Time.deltaTime;
            // Clamping makes the peak and the floor exact, so the equality checks below fire.
            LightningStage = Mathf.Clamp(LightningStage, 0f, 1f);

            if (LightningStage >= 1f)
            {
                LightningUpwards = false;
                LightningNumCompleted++;
            }

            // After the second peak the stage keeps falling instead of rising again.
            if (LightningStage <= 0f && LightningNumCompleted < 2)
            {
                LightningUpwards = true;
            }

            // Forced so the flash bypasses the LightingUpdateRate throttle.
            UpdateLighting(true);

            yield return null;
        }

        // Emission goes off when any strike coroutine finishes or breaks out.
        LightningEmission.enabled = false;
    }

    public float CachedLastLevelTime { get; set; }

    public void ReSetTime()
    {
        SetTime(CachedLastLevelTime);
    }

    private float WantedTime;

    public void SetWantedTime(float Value)
    {
        WantedTime = Value;
    }

    public void SetTimeAsWanted()
    {
        SetTime(WantedTime);
    }

    /// <summary>
    /// Jumps the clock, re-rolls the weather and forces both material values out. LightingValue and
    /// BlendingValue are not recomputed here, so they hold their last values until UpdateTimeOfDay
    /// next runs.
    /// </summary>
    public void SetTime(float Value)
    {
        CachedLastLevelTime = Value;

        TimeOfDay = Value;

        SetWeather();

        UpdateBlending(true);
        UpdateLighting(true);
    }

    /// <summary>
    /// Brightness is base plus half the flash level minus 0.3 times rain strength, floored at 0.6.
    /// For example, midday 1 with rain 0.8 and no flash gives 0.76, while a night base of 0.25 is
    /// raised to 0.6. Unforced calls only go through every LightingUpdateRate frames.
    /// </summary>
    public void UpdateLighting(bool Force = false)
    {
        if (!Force)
        {
            FramesSinceLastLightingUpdate++;

            if (FramesSinceLastLightingUpdate >= LightingUpdateRate)
            {
                FramesSinceLastLightingUpdate = 0;
            }
            else
            {
                return;
            }
        }

        CachedMaterial.SetFloat("_Lighting", Mathf.Clamp(LightingValue + (LightningStage * 0.5f) - (CurRainStrength * 0.3f), 0.6f, float.MaxValue));

        UnlitManager.Instance.SetLightLevels(Mathf.Clamp(LightingValue + (LightningStage * 0.5f) - (CurRainStrength * 0.3f), 0.6f, float.MaxValue));
    }

    /// <summary>
    /// Unforced calls push only every BlendingUpdateRate frames; forced calls push at once and
    /// leave the counter alone.
    /// </summary>
    public void UpdateBlending(bool Force = false)
    {

        if (!Force)
        {
            FramesSinceLastBlendingUpdate++;

            if (FramesSinceLastBlendingUpdate >= BlendingUpdateRate)
            {
                FramesSinceLastBlendingUpdate = 0;
            }
            else
            {
                return;
            }
        }

        CachedMaterial.SetFloat("_Blending", BlendingValue);
    }

    private void UpdateTimeOfDay()
    {
        // In game hours: at the default speed of 0.05 a full day takes 480 real seconds. The clock
        // wraps to exactly 0, dropping any overshoot past 24.
        TimeOfDay += Time.deltaTime * TimeProgressionSpeed;

        if(TimeOfDay >= 24f)
        {
            TimeOfDay = 0f;
        }

        // Day timings
        // Morning 6 to 10
        // Midday 10 to 15
        // Afternoon 15 to 18
        // Dusk 18 to 21
        // Night 21 to 28/4

        if(TimeOfDay >= 6f && TimeOfDay < 10f)
        {
            LightingValue = 1f;
            BlendingValue = Mathf.InverseLerp(6f, 10f, TimeOfDay);
            SetTextures(LevelManager.TimeOfDay.Morning);
        }
        else if (TimeOfDay >= 10f && TimeOfDay < 15f)
        {
            LightingValue = 1f;
            // Example: 12.5 gives blending 0.5, halfway from the midday to the afternoon texture.
            BlendingValue = Mathf.InverseLerp(10f, 15f, TimeOfDay);
            SetTextures(LevelManager.TimeOfDay.Midday);
        }
        else if (TimeOfDay >= 15f && TimeOfDay < 18f)
        {
            LightingValue = 1f;
            BlendingValue = Mathf.InverseLerp(15f, 18f, TimeOfDay);
            SetTextures(LevelManager.TimeOfDay.Afternoon);
        }
        else if (TimeOfDay >= 18f && TimeOfDay < 21f)
        {
            // Dusk dims from 1 to 0.5, night dims to 0.25 by 24 and climbs back to 1 by 6, so
            // brightness is continuous across every phase boundary.
            LightingValue = 1f - Mathf.InverseLerp(18f, 21f, TimeOfDay) * 0.5f;
            BlendingValue = Mathf.InverseLerp(18f, 21f, TimeOfDay);
            SetTextures(LevelManager.TimeOfDay.Dusk);
        }
        else
        {
            if(TimeOfDay >= 21f)
            {
                LightingValue = 0.5f - Mathf.InverseLerp(21f, 24f, TimeOfDay) * 0.25f;
                // Before midnight the night texture shows unblended; after midnight it blends
                // toward morning, arriving at 6.
                BlendingValue = 0f;
            }
            else
            {
                LightingValue = 0.25f + Mathf.InverseLerp(0f, 6f, TimeOfDay) * 0.75f;
                BlendingValue = Mathf.InverseLerp(0f, 6f, TimeOfDay);
            }
            
            SetTextures(LevelManager.TimeOfDay.Night);
        }

        // Unforced, so these pushes follow the frame throttles.
        UpdateLighting();
        UpdateBlending();
    }

    /// <summary>
    /// Unknown values fall through to the midday pair.
    /// </summary>
    public void SetTextures(LevelManager.TimeOfDay TimeOfDay)
    {
        switch(TimeOfDay)
        {
            case LevelManager.TimeOfDay.Morning:
                SetFromTexture(MorningSky);
                SetToTexture(MidDaySky);
                break;
            case LevelManager.TimeOfDay.Midday:
            default:
                SetFromTexture(MidDaySky);
                SetToTexture(AfternoonSky);
                break;
            case LevelManager.TimeOfDay.Afternoon:
                SetFromTexture(AfternoonSky);
                SetToTexture(DuskSky);
                break;
            case LevelManager.TimeOfDay.Dusk:
                SetFromTexture(DuskSky);
                SetToTexture(NightSky);
                break;
            case LevelManager.TimeOfDay.Night:
                SetFromTexture(NightSky);
                SetToTexture(MorningSky);
                break;
        }
    }

    public void SetFromTexture()
    {
        SetFromTexture(MenuSky);
    }

    public void SetFromTexture(LevelManager.TimeOfDay TimeOfDay)
    {
        switch (TimeOfDay)
        {
            case LevelManager.TimeOfDay.Morning:
                SetFromTexture(MorningSky);
                break;
            case LevelManager.TimeOfDay.Midday:
            default:
                SetFromTexture(MidDaySky);
                break;
            case LevelManager.TimeOfDay.Afternoon:
                SetFromTexture(AfternoonSky);
                break;
            case LevelManager.TimeOfDay.Dusk:
                SetFromTexture(DuskSky);
                break;
            case LevelManager.TimeOfDay.Night:
                SetFromTexture(NightSky);
                break;
        }
    }

    /// <summary>
    /// Returns early when the texture is already set, so per-frame calls cost only the lookup;
    /// otherwise it forces a lighting and blending push before swapping.
    /// </summary>
    public void SetFromTexture(Texture2D SelectedTexture)
    {
        if (CachedMaterial.GetTexture("_MainTex") == SelectedTexture)
            return;


        UpdateLighting(true);
        UpdateBlending(true);
        CachedMaterial.SetTexture("_MainTex", SelectedTexture);
    }

    public void SetToTexture()
    {
        SetToTexture(MenuSky);
    }

    public void SetToTexture(LevelManager.TimeOfDay TimeOfDay)
    {
        switch (TimeOfDay)
        {
            case LevelManager.TimeOfDay.Morning:
                SetToTexture(MorningSky);
                break;
            case LevelManager.TimeOfDay.Midday:
            default:
                SetToTexture(MidDaySky);
                break;
            case LevelManager.TimeOfDay.Afternoon:
                SetToTexture(AfternoonSky);
                break;
            case LevelManager.TimeOfDay.Dusk:
                SetToTexture(DuskSky);
                break;
            case LevelManager.TimeOfDay.Night:
                SetToTexture(NightSky);
                break;
        }
    }

    /// <summary>
    /// Same guard and forced push as SetFromTexture, for the _NextTex slot.
    /// </summary>
    public void SetToTexture(Texture2D SelectedTexture)
    {
        if (CachedMaterial.GetTexture("_NextTex") == SelectedTexture)
            return;


        UpdateLighting(true);
        UpdateBlending(true);
        CachedMaterial.SetTexture("_NextTex", SelectedTexture);
    }

    #endregion
}
