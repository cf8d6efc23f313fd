/*
 * Jitters the object around its starting pose: each frame it eases rotation and position toward a
 * fresh random offset of up to WobbleAmount on each axis.
 */
using System;
using UnityEngine;

public class LoadingPlaneWobble : MonoBehaviour {
	private Vector3 InitialRotation;
	private Vector3 InitialPosition;
	private float WobbleAmount = 0.2f;

	private void Awake() {
		InitialRotation = transform.localEulerAngles;
		InitialPosition = transform.localPosition;
	}

	private void Update() {
		// Rotation eases at ten times deltaTime and position at five, so rotation follows its
		// random targets more tightly.
		transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, InitialRotation + new Vector3(UnityEngine.Random.Range(-WobbleAmount, WobbleAmount), UnityEngine.Random.Range(-WobbleAmount, WobbleAmount), UnityEngine.Random.Range(-WobbleAmount, WobbleAmount)), Time.deltaTime * 10);
		transform.localPosition = Vector3.Lerp(transform.localPosition, InitialPosition + new Vector3(UnityEngine.Random.Range(-WobbleAmount, WobbleAmount), UnityEngine.Random.Range(-WobbleAmount, WobbleAmount), UnityEngine.Random.Range(-WobbleAmount, WobbleAmount)), Time.deltaTime * 5);
	}
}
