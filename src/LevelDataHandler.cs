/*
 * Holds one level's layout: spawn points, ordered waypoints, collectables and goal positions. On
 * Awake it picks a random spawn point and makes only the first waypoint active. Each reported hit
 * on the active waypoint collects it, activates the next one and retargets the flight. After the
 * last waypoint, the target becomes the first goal position.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDataHandler : MonoBehaviour {

	public List<Transform> SpawnPoints = new List<Transform>();
	private Transform SelectedSpawnPoint;

	public List<WaypointHandler> Waypoints = new List<WaypointHandler>();

	public List<CollectableHandler> Collectables = new List<CollectableHandler>();

	public List<Transform> GoalPositions = new List<Transform>();

	public bool IsLevelTimed;
	public float TotalLevelTime = 120;

	private int TotalWaypointsCollected;

	void Awake(){
		LevelInit();
	}

	public void LevelInit(){
		SelectSpawnPoint();

		if(Waypoints.Count > 0){
			for(int i = 0; i < Waypoints.Count; i++){
				
				WaypointHandler ReturnWaypoint = Waypoints[i];
				ReturnWaypoint.SetState(i == 0 ? WaypointHandler.WaypointStates.Active : WaypointHandler.WaypointStates.Inactive);
				
			}
		}
	}

	public void SelectSpawnPoint(){
		// Integer Random.Range excludes its maximum, so any index from 0 to Count-1 can be picked,
		// and an empty list throws.
		SelectedSpawnPoint = SpawnPoints[Random.Range(0, SpawnPoints.Count)];
	}

	public Vector3 GetStartingPosition(){
		if(!SelectedSpawnPoint){
			SelectSpawnPoint();
		}
		RaycastHit ScanHit = new RaycastHit();

		// Casts up to 1000 units downward against the ground mask, ignoring triggers, and starts 3
		// units above the hit. With no ground below, the raw spawn position is used.
		if(Physics.Raycast(SelectedSpawnPoint.position, Vector3.down, out ScanHit, 1000, FlightManager.Instance.GroundLayerMask, QueryTriggerInteraction.Ignore)){
			return new Vector3(ScanHit.point.x, ScanHit.point.y + 3, ScanHit.point.z);
		}
		
		return SelectedSpawnPoint.position;
	}

	public Quaternion GetStartingRotation(){
		if(!SelectedSpawnPoint){
			SelectSpawnPoint();
		}
		return SelectedSpawnPoint.rotation;
	}

	public int GetWaypointID(WaypointHandler WaypointData){
		for(int i = 0; i < Waypoints.Count; i++){
			if(WaypointData == Waypoints[i]){
				return i;
			}
		}

		return -1;
	}

	public bool HasCollectedAllWaypoints(){
		return (TotalWaypointsCollected >= Waypoints.Count) ? true : false;
	}

	public void WaypointHit(WaypointHandler WaypointData){
		int WaypointID = GetWaypointID(WaypointData);

		if(Waypoints[WaypointID].WaypointState == WaypointHandler.WaypointStates.Active){
			TotalWaypointsCollected++;
			// The second argument grows with progress. For example, with 4 waypoints and 2 hits,
			// InverseLerp gives 0.5, and 0.5 * 0.5 + 1 = 1.25.
			SoundManager.Instance.PlaySound(SoundManager.SoundList.WaypointCollected, Mathf.InverseLerp(0.0f, Waypoints.Count, TotalWaypointsCollected) * 0.5f + 1.0f, 1, false);
			Waypoints[WaypointID].SetState(WaypointHandler.WaypointStates.Collected);

			if(Waypoints.Count > WaypointID + 1){
				Waypoints[WaypointID + 1].SetState(WaypointHandler.WaypointStates.Active);
				FlightManager.Instance.CurrentTargetDestination = Waypoints[WaypointID + 1].transform.position;
			} else{
				// Past the last waypoint the target moves to the first goal, so GoalPositions
				// needs at least one entry.
				FlightManager.Instance.CurrentTargetDestination = GoalPositions[0].position;
			}
		}
	}
}
