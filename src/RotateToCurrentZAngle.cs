/*
 * While in game, sets the sprite's z rotation to the current plane's roll in degrees and keeps its
 * x and y angles. Outside play, the sprite stays as it was.
 */
using UnityEngine;

public class RotateToCurrentZAngle : MonoBehaviour
{
	private UISprite SelfUISprite;
	
	void Awake ()
	{
		SelfUISprite = this.GetComponent<UISprite>();
	}
	
	void Update () 
	{
		if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
			return;
		
		SelfUISprite.transform.localRotation = Quaternion.Euler(new Vector3(SelfUISprite.cachedTransform.localEulerAngles.x, SelfUISprite.cachedTransform.localEulerAngles.y, FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].GetRollDegrees()));
	}
}
