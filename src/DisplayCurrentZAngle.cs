/*
 * During play, shows the current plane's roll from its flight handler, rounded to whole degrees
 * with a degree sign, e.g. -12.6 reads -13°.
 */
using UnityEngine;

public class DisplayCurrentZAngle : MonoBehaviour
{
    UILabel SelfUILabel;

    void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();
    }

    void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        SelfUILabel.text = Mathf.RoundToInt(FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].GetRollDegrees()) + "°";
    }
}
