/*
 * Formats the skybox time of day, in hours, as a clock during play.
 */
using UnityEngine;

public class DisplayCurrentTime : MonoBehaviour
{
    UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();
    }
	
	void Update ()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        float CurTime = SkyboxManager.Instance.TimeOfDay;
        int Hour = Mathf.FloorToInt(CurTime);
        // The fraction of the hour becomes minutes padded to two digits: 6.125 gives hour 6,
        // minute floor(7.5) = 7, shown 6:07.
        int Minute = Mathf.FloorToInt((CurTime % 1) * 60);

        SelfUILabel.text = Hour.ToString() + ":" + (Minute.ToString().Length < 1 ? "00" : (Minute.ToString().Length < 2 ? "0" : string.Empty)) + Minute.ToString();
    }
}
