/*
 * Matches this object's rotation to the camera in use: the plane-select camera in plane selection,
 * the main game camera in game, and otherwise a fixed one-degree roll about z.
 */
using UnityEngine;

public class SkyboxRotationCopy : MonoBehaviour {

    public Transform PlaneSelectCamera;
    public Transform PrimaryGameCamera;

    // Update is called once per frame
    void Update ()
    {
        switch(LevelManager.Instance.ActiveLevelState)
        {
            case LevelManager.PlayerLevelStates.PlaneSelection:
                this.transform.rotation = PlaneSelectCamera.rotation;
                break;
            case LevelManager.PlayerLevelStates.Ingame:
                this.transform.rotation = PrimaryGameCamera.rotation;
                break;
            default:
                this.transform.rotation = Quaternion.Euler(Vector3.forward);
                break;
        }
	}
}
