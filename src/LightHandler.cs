/*
 * Switches a renderer on or off, or toggles it at a fixed interval to make a flashing light.
 * SetFlashing starts the toggle and SetLight stops it with a fixed state.
 */
using UnityEngine;

public class LightHandler : MonoBehaviour {
	private Material LightMaterial;
	private float FlashSpeed = 1.0f;

	private bool FlashIsActive;
	private float FlashCounter;

	private Renderer SelfRenderer;

	private void Awake() {
		SelfRenderer = GetComponent<Renderer>();

		if (!SelfRenderer) {
			Debug.LogWarning("Failed to find renderer for LightHandler!", gameObject);
		}
	}

	private void Update() {
		if (!FlashIsActive) { return; }

		FlashCounter += Time.deltaTime;

		// The counter resets to zero instead of carrying over the remainder, so each toggle comes
		// at least FlashSpeed seconds after the last.
		if (FlashCounter >= FlashSpeed) {
			SelfRenderer.enabled = !SelfRenderer.enabled;
			FlashCounter = 0f;
		}
	}

	/// <summary>
	/// The counter is not reset here, so the first toggle may come early if time is left over from
	/// a previous flash.
	/// </summary>
	public void SetFlashing(float FlashInterval) {
		FlashIsActive = true;
		FlashSpeed = FlashInterval;
	}

	public void SetLight(bool State) {
		FlashIsActive = false;
		FlashCounter = 0f;

		if (SelfRenderer != null) {
			SelfRenderer.enabled = State;
		}
	}
}
