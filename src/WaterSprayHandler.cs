/*
 * On each physics step, sphere-casts downward to find a fire below and match it to its FireManager
 * index. Each frame while water is spraying over a matched fire, it starts a coroutine that
 * reports that fire as put out after a delay that grows with altitude.
 */
using UnityEngine;
using System.Collections;

public class WaterSprayHandler : MonoBehaviour
{
	
	public LayerMask AllowsLayers;
	public float MaxFireRaycastDist = 10000f;
	
	public bool IsAboveFire { get; private set; }
	private int ActiveFireID = -1;

	
	// Update is called once per frame
	void FixedUpdate ()
	{
		RaycastHit HitInfo = new RaycastHit ();
		if (Physics.SphereCast (transform.position, 50f, Vector3.down, out HitInfo, MaxFireRaycastDist, AllowsLayers, QueryTriggerInteraction.Collide)) {
			IsAboveFire = true;
			for (int i = 0; i < FireManager.Instance.FireList.Count; i++) {
				if (HitInfo.collider.gameObject == FireManager.Instance.FireList [i]) {
					ActiveFireID = i;
				}
			}
		} else {
			IsAboveFire = false;
			ActiveFireID = -1;
		}
	}

	void Update ()
	{
		if (WaterSprayerManager.Instance.IsSpraying && IsAboveFire && ActiveFireID >= 0) {
			StartCoroutine(ConfirmFireOut(ActiveFireID));
		}
	}

	IEnumerator ConfirmFireOut (int ActiveFireID)
	{
		// Example: at altitude 100 with a 0.02 second frame, the wait is 100 / 10 * 0.02 = 0.2
		// seconds.
		yield return new WaitForSeconds (FlightManager.Instance.Altitude / 10f * Time.deltaTime);
		FireManager.Instance.FirePutOut (ActiveFireID);
	}
}
