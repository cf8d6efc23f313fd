/*
 * Shows the public altitude in feet while airborne, or GROUNDED on the ground, only while the
 * level is in play.
 */
using UnityEngine;

public class DisplayAlt : MonoBehaviour
{
    UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();

        // Without a label the object removes itself instead of staying without a label.
        if (!SelfUILabel)
        {
            Debug.LogWarning("Missing UILabel for altitude display!", gameObject);
            Destroy(gameObject);
        }
    }
	
	void Update ()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        if (!FlightManager.Instance.IsOnGround)
        {
            SelfUILabel.text = FlightManager.Instance.GetPublicAltitude().ToString() + " FT";
        }
        else
        {
            SelfUILabel.text = "GROUNDED";
        }
	}
}
