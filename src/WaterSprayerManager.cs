/*
 * Holds the aircraft's water as a level from 0 to 1 and turns the spray on and off. Awake fills
 * the tank, caches each plane's particle emission module and starts with spraying off.
 * SetWaterSpray switches the cockpit camera view, finds the current plane's particle entry, and
 * allows spraying only while water remains. An empty tank forces spraying off, and on two level
 * IDs it also shows a refill hint and logs the first out-of-water event. Update drains the level
 * while spraying and turns the spray off once the level reaches zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DorraLix;

[Serializable]
public class WaterParticleData
{
	public ParticleSystem WaterSprayParticles;
	public int PlaneID = 0;
	public ParticleSystem.EmissionModule WaterSprayEmission;
}

public class WaterSprayerManager : MonoBehaviour
{

	public static WaterSprayerManager Instance;
	public float WaterLevel { get; set; }

	public bool IsSpraying { get; set; }

	public float WaterDrainSpeed = 0.05f;

	public bool HasLoggedOutOfWater { get; set; }

	public List<WaterParticleData> WaterData = new List<WaterParticleData> ();

	void Awake ()
	{
		Instance = this;

		WaterLevel = 1;
		for (int i = 0; i < WaterData.Count; i++) {
			// Caching the module per entry lets SetWaterSpray switch emission on and off through
			// it later.
			WaterData[i].WaterSprayEmission = WaterData[i].WaterSprayParticles.emission;
		}

		SetWaterSpray (false);
	}

	/// <summary>
	/// Gets the index in WaterData of the given plane, or -1 if not found
	/// </summary>
	/// <returns>The water IDB y plane.</returns>
	/// <param name="PlaneID">Plane I.</param>
	public int GetWaterIDByPlane (int PlaneID)
	{
		for (int i = 0; i < WaterData.Count; i++) {
			if (WaterData[i].PlaneID == PlaneID)
				return i;
		}
		return -1;
	}

	public void SetWaterSpray (bool DoSpraying)
	{
		//Change the camera view
		FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow> ().SetCameraView (DoSpraying && WaterLevel > 0 ? 2 : 0);
		//Set the water spray accordingly
		int CurWaterID = GetWaterIDByPlane (PlaneManager.Instance.CurrentPlane);
		if (CurWaterID < 0 || CurWaterID >= WaterData.Count)
			return;

		if (WaterLevel > 0) {
			IsSpraying = DoSpraying;
			WaterData [CurWaterID].WaterSprayEmission.enabled = DoSpraying;
		} else {
			IsSpraying = false;
			WaterData [CurWaterID].WaterSprayEmission.enabled = false;

			if (LevelManager.Instance.ActiveLevelID == 3 || LevelManager.Instance.ActiveLevelID == 29) {
				IngameNotificationsManager.Instance.DisplayMessage ("Out of water! Skim or land on water to refill.", IngameNotificationsManager.MessagePosition.Bottom, 8f, 10);
				if (!HasLoggedOutOfWater) {
					GoogleAnalytics.Instance.LogEvent ("Out of water", FireManager.Instance.TotalFiresPutOut + " fires have been put out! (Level " + LevelManager.Instance.ActiveLevelID + ")", "", 0);
					HasLoggedOutOfWater = true;
				}
			}
		}

		if (IsSpraying) {
			SoundManager.Instance.FadeInAudio (SoundManager.SoundList.WaterSpray, 1f, 1f, true);
		} else {
			SoundManager.Instance.FadeOutAudio (SoundManager.SoundList.WaterSpray, true);
		}
	}

	void Update ()
	{
		if (IsSpraying) {
			if (WaterLevel > 0) {
				// Example: a drain speed of 0.05 per second empties a full tank in 20 seconds; the
				// last frame can leave the level slightly below zero.
				WaterLevel -= WaterDrainSpeed * Time.deltaTime;
			}            
			else {
				SetWaterSpray (false);
			}
		}
	}
}
