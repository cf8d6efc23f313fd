/*
 * Exposes an IsActive flag that only this class can set.
 */
using UnityEngine;

public class LandingZoneHandler : MonoBehaviour {

	public bool IsActive{ get; private set; }

	public void SetActiveState(bool IsActive){
	}
}
