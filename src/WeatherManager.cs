/*
 * Sets daylight, skybox and rain through SetWeather, and while rain strength is at least 0.6 it
 * fires random lightning flashes with thunder. Each flash resets the shared lightning fields and
 * starts a coroutine. That coroutine raises the UnlitManager light level from its level before the
 * flash to full and back, repeating until two peaks are done or play leaves the in-game state, then stops
 * the lightning particles. Thunder has its own cooldown, so a flash can happen without sound.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// An object that holds all weather settings data needed to update during gameplay for our various weather conditions. This script is usually ran in editor mode to allow easy configurations.
/// </summary>
public class WeatherManager : MonoBehaviour
{

	//javascript style singleton
	public static WeatherManager Instance;

	public UnityEngine.ParticleSystem RainWorld;
	public UnityEngine.ParticleSystem RainSplashController;
	public UnityEngine.ParticleSystem Lightning;
	public Renderer SkyBox;
	public Material MorningMaterial, DayMaterial, AlmostNightMaterial, NightMaterial;

	bool LightningUpwards = true;
	float LightningStage = 0;
	int NumCompleted = 0;
	float CurRainStrength = 0;

	float LightLevelStartOfThunder = 0;

	void Awake ()
	{
		Instance = this;
	}

	float ThunderCooldown = 0;

	IEnumerator DoLightningStrike (float UpSpeed, float DownSpeed)
	{
		// The loop keeps running while rising, while above zero, or until two peaks have been
		// reached. A new flash resets these shared fields even if an earlier strike is still
		// running.
		while ((LightningStage > 0 || LightningUpwards || NumCompleted < 2) && LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame) {
			LightningStage += (LightningUpwards ? UpSpeed : -DownSpeed) * Time.deltaTime;
			LightningStage = Mathf.Clamp (LightningStage, 0, 1);
			// When the stage falls back to 0, the light returns to the level it had before the
			// flash.
			UnlitManager.Instance.SetLightLevels (Mathf.Lerp (LightLevelStartOfThunder, 1, LightningStage));
			if (LightningStage >= 1) {
				LightningUpwards = false;
				NumCompleted++;
			}
			if (LightningStage <= 0 && NumCompleted < 2) {
				LightningUpwards = true;
			}
			yield return null;
		}
		Lightning.enableEmission = false;
	}

	void Update ()
	{
		//Only allowed to generate weather on high rain strength
		if (CurRainStrength >= 0.6f) {
			ThunderCooldown = (ThunderCooldown - Time.deltaTime <= 0) ? 0 : ThunderCooldown - Time.deltaTime;
			// Example: at strength 0.6 the range is 0 to 280, and only values under 0.5 round to
			// 0, about once in 560 frames; at strength 1 it is about once in 400.
			if (Mathf.RoundToInt (Random.Range (0, (1 + (1 - CurRainStrength)) * 200)) == 0) {
				if (ThunderCooldown <= 0) {//to prevent a lot of thunder sounds from weird patterns of thunder
					// Four times in five this plays Thunder1 with an 8 second cooldown; otherwise
					// it plays Thunder2 with a 6 second cooldown.
					if (Random.Range (0, 5) != 0) {
						SoundManager.Instance.PlaySound (SoundManager.SoundList.Thunder1);
						ThunderCooldown = 8;
					} else {
						SoundManager.Instance.PlaySound (SoundManager.SoundList.Thunder2);
						ThunderCooldown = 6;
					}
				}

				// The light level is kept as the baseline only while no earlier flash has it raised.
				if (LightningStage <= 0)
					LightLevelStartOfThunder = UnlitManager.Instance.CurLightLevel;
				LightningStage = 0;
				LightningUpwards = true;
				NumCompleted = 0;
				Lightning.enableEmission = true;
				Lightning.Play ();
				StartCoroutine (DoLightningStrike (Random.Range (15f, 25f), Random.Range (0.5f, 7)));
			}
		}
	}

	/// <param name="PercentDay">indicated the current percent of the day that we've completed (aka. a value of 0.5 would be noon)</param>
	public void SetWeather (float PercentDay, bool isRaining = false, float rainStrength = 0)
	{
		CurRainStrength = rainStrength;
		RainWorld.enableEmission = isRaining;
		RainSplashController.enableEmission = isRaining;

		if (isRaining) {
			RainWorld.emissionRate = rainStrength * 2000;
			RainSplashController.emissionRate = rainStrength * 50;
		}

		//lighting
		UnlitManager.Instance.SetLightLevels (0.8f * PercentDay + 0.2f); //we add 0.2 because we don't want to go completely dark

		//Skybox Adjustment
		if (PercentDay >= 1)
			SkyBox.material = DayMaterial;
		else if (PercentDay >= 0.6f)
			SkyBox.material = MorningMaterial;
		else if (PercentDay >= 0.3f)
			SkyBox.material = AlmostNightMaterial;
		else
			SkyBox.material = NightMaterial;
	}
}
