/*
 * When the dropped jeep first collides, it resets the cockpit camera view, reports where it landed
 * and hides itself.
 */
using UnityEngine;

public class JeepDropHandler : MonoBehaviour {
	public void OnCollisionEnter(Collision Obj){
		FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().SetCameraView(0);
		JeepDropManager.Instance.OnJeepLanded(transform.position);
		gameObject.SetActive(false);
	}
}
