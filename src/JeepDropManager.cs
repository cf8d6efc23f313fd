/*
 * Manages one reusable jeep cargo drop. SpawnJeep creates a hidden jeep and sets three cargo loads
 * and a random weight. DropJeep places the jeep at JeepSpawnPos, records the current goal as the
 * wanted zone and points the camera at it. JeepDropHandler then calls OnJeepLanded on collision,
 * and in level 14 that judges the landing. CleanupJeep destroys the instance.
 */
using UnityEngine;

public class JeepDropManager : MonoBehaviour {

	public static JeepDropManager Instance;
	
	public GameObject JeepObject;
	public Transform JeepSpawnPos;
	
	public bool IsJeepDropping{get; set;}
	
	public float TimeSinceJeepDropped{get; set;}

	public GameObject ActiveJeepObject{get; set;}

	private GameObject StoredWantedDropZone;

	public int TotalCargo{get; set;}
	public float CargoWeight{get; set;}

	void Awake(){
		Instance = this;
	}
	
	public void SpawnJeep(){
		IsJeepDropping = false;
		ActiveJeepObject = (GameObject)Instantiate(JeepObject, Vector3.zero, Quaternion.identity);
		ActiveJeepObject.SetActive(false);

		TotalCargo = 3;
		// The weight is uniform between 4000 and 6000, for example 5123.4.
		CargoWeight = Random.Range(4000f, 6000f);
	}
	
	public void CleanupJeep(){
		Destroy(ActiveJeepObject);
		ActiveJeepObject = null;
		IsJeepDropping = false;
	}
	
	public void DropJeep(){
		IsJeepDropping = true;

		// Negative level IDs use up no cargo, and OnJeepLanded skips its checks for them.
		if(LevelManager.Instance.ActiveLevelID >= 0){
			TotalCargo--;
		}

		// The zone is stored before the stage advances below, so the landing is judged against the
		// zone this drop was aimed at.
		StoredWantedDropZone = FlightManager.Instance.LoadedLevelPrefab.GoalPositions[FlightManager.Instance.CurFlightStage].gameObject;
		Rigidbody JeepRigidBody = ActiveJeepObject.GetComponent<Rigidbody>();
		// Clearing both velocities stops motion from an earlier drop carrying into this one.
		JeepRigidBody.velocity = Vector3.zero;
		JeepRigidBody.angularVelocity = Vector3.zero;
		ActiveJeepObject.transform.position = JeepSpawnPos.position;
		ActiveJeepObject.SetActive(true);

		CockpitManager.Instance.GetActiveCockpitHandler().SetButton(CockpitManager.CockpitActionRefs.SwitchCam1, true);
		FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().ForceLookAt(ActiveJeepObject);

		if(LevelManager.Instance.ActiveLevelID == 14){
			FlightManager.Instance.CurFlightStage++;

			// After the last goal, the stage equals the goal count, and OnJeepLanded reads that to
			// complete the level.
			if(FlightManager.Instance.CurFlightStage >= FlightManager.Instance.LoadedLevelPrefab.GoalPositions.Count){
				IngameNotificationsManager.Instance.DisplayMessage("Wait for the final drop to land!", IngameNotificationsManager.MessagePosition.Right, 5, int.MaxValue, false);
			} else{
				FlightManager.Instance.CurrentTargetDestination = FlightManager.Instance.LoadedLevelPrefab.GoalPositions[FlightManager.Instance.CurFlightStage].position;
			}
		}
	}
	
	public void OnJeepLanded(Vector3 LandedPosition){
		IsJeepDropping = false;

		if(LevelManager.Instance.ActiveLevelID < 0){
			return;
		}

		if(LevelManager.Instance.ActiveLevelID == 14){
			// A landing within 3000 units counts as a hit. For example, 2500 away hides the zone,
			// while 3500 away fails the level.
			if(Vector3.Distance(LandedPosition, StoredWantedDropZone.transform.position) < 3000){
				SoundManager.Instance.PlaySound(SoundManager.SoundList.QuickSwish, 1, 1, false);
				StoredWantedDropZone.SetActive(false);

				if(FlightManager.Instance.CurFlightStage >= FlightManager.Instance.LoadedLevelPrefab.GoalPositions.Count){
					LevelManager.Instance.LevelComplete();	
				}
			} else{
				LevelManager.Instance.LevelFailed(LevelManager.FailureReason.JeepMissed);
			}
		}
	}
}
