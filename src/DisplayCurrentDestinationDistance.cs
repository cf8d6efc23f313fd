/*
 * During play, shows the distance from DistanceFromDest rounded to whole metres, so 152.6 reads
 * 153m.
 */
using UnityEngine;

public class DisplayCurrentDestinationDistance : MonoBehaviour
{
    UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();
    }

    void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        SelfUILabel.text = "Destination in " + Mathf.RoundToInt(DistanceFromDest.Instance.PlaneDistanceNoY) + "m";
    }
}
