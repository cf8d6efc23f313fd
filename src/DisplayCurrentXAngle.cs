/*
 * During play, shows the current plane's pitch from its flight handler, rounded to whole degrees
 * with a degree sign.
 */
using UnityEngine;

public class DisplayCurrentXAngle : MonoBehaviour
{
	UILabel SelfUILabel;

	void Awake ()
    {
		SelfUILabel = GetComponent<UILabel>();
	}

	void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        SelfUILabel.text = Mathf.RoundToInt(FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].GetPitchDegrees()) + "°";
	}
}
