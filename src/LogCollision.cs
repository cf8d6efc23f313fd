/*
 * Flags itself once when a collider on the "Motorcycle" layer enters its trigger while the flight
 * reports being on the ground.
 */
using UnityEngine;

public class LogCollision : MonoBehaviour {
	private bool HasActivated;
    public bool isReverseNo;
    void OnTriggerEnter(Collider Obj) {
		if (HasActivated) { return; }

		if (Obj.gameObject.layer == LayerMask.NameToLayer("Motorcycle") && FlightManager.Instance.IsOnGround) {
			HasActivated = true;
		}
	}
}
