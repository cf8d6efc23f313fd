/*
 * Drives windscreen wipers through a sweep value from 0 to 1. A sweep raises the value to 1 at
 * RotationSpeed per second, then lowers it back to 0. Each wiper's local z rotation is set to -90
 * degrees times that value, and a sound plays at each end. After a sweep ends, the next one waits
 * RotationInterval seconds. A speed of zero stops all updates, and enabling the component resets
 * the wipers to the rotations captured in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindscreenWiperManager : MonoBehaviour
{
	public static WindscreenWiperManager Instance;

	public float RotationSpeed
	{
		get
		{
			return _RotationSpeed;
		}
		set
		{
			_RotationSpeed = value;
		}
	}
	float _RotationSpeed;
	public float RotationInterval
	{
		get
		{
			return _RotationInterval;
		}
		set
		{
			_RotationInterval = value;
		}
	}
	float _RotationInterval;

	float RotationPercentage = 0;
	float TargetPercentage = 0;

	float TimeSinceLastClean = 0;

	public List<GameObject> WindScreenWipers = new List<GameObject>();

	List<Quaternion> InitWiperRotations = new List<Quaternion> ();

	void Awake() {
		for (int i = 0; i < WindScreenWipers.Count; i++)
		{
			InitWiperRotations.Add(WindScreenWipers[i].transform.rotation);
		}
	}

	void OnEnable ()
	{
		Instance = this;
		ResetWipers ();
	}

	void OnDisable ()
	{
		Instance = null;
	}

	// Resets the wipers to their default state (ideal for when we change planes)
	void ResetWipers ()
	{
		SetWiperSpeed (0, 0);
		RotationPercentage = 0;
		TargetPercentage = 0;

		for (int i = 0; i < WindScreenWipers.Count; i++)
		{
			WindScreenWipers[i].transform.rotation = InitWiperRotations[i];
		}
	}

	// establishes and intermittent wipe speed
	public void SetWiperSpeed (float Rotation, float Interval)
	{
		RotationSpeed = Rotation;
		RotationInterval = Interval;
		// Setting the elapsed time equal to the interval makes the first wipe start on the next
		// frame rather than after a full wait.
		TimeSinceLastClean = RotationInterval;
	}

	void Update ()
	{
		if (RotationSpeed <= 0)
			return;
		if (RotationPercentage > 0 || TargetPercentage > 0) {
			if (RotationPercentage == 0 || RotationPercentage == 1) {
				SoundManager.Instance.PlaySound (SoundManager.SoundList.Windscreen);
			}

			if (TargetPercentage >= 1) {
				RotationPercentage += RotationSpeed * Time.deltaTime;
				if (RotationPercentage >= 1) {
					RotationPercentage = 1;
					// Clearing the target here sends the following frames into the return half of
					// the sweep.
					TargetPercentage = 0;
				}
			} else {
				// Example: at speed 2, each half of the sweep takes 0.5 seconds, so a full sweep
				// takes 1 second before the interval wait starts.
				RotationPercentage -= RotationSpeed * Time.deltaTime;
				if (RotationPercentage <= 0) {
					RotationPercentage = 0;
					TimeSinceLastClean = 0;
				}
			}

			foreach (GameObject Wiper in WindScreenWipers) {
				Vector3 euler = Wiper.transform.localRotation.eulerAngles;
				Wiper.transform.localRotation = Quaternion.Euler (new Vector3 (euler.x, euler.y, -(RotationPercentage) * 90f));
			}
		} else if (RotationInterval > 0) {
			TimeSinceLastClean += Time.deltaTime;
			if (TimeSinceLastClean >= RotationInterval) {
				TargetPercentage = 1;
			}
		}
	}
}
