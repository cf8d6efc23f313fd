/*
 * During play, shows the active cockpit's fuel level as a percentage, so 0.456 reads 46%; an
 * active cockpit handler must exist.
 */
using UnityEngine;

public class DisplayCurrentFuel : MonoBehaviour
{
    UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();
    }

    void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        SelfUILabel.text = Mathf.RoundToInt(CockpitManager.Instance.GetActiveCockpitHandler().FuelLevel * 100) + "%";
    }
}
