/*
 * Each time it is shown, names the level being entered; a negative active level ID shows Pilot
 * Training instead.
 */
using UnityEngine;

public class DisplayEnteringLabel : MonoBehaviour
{
    UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        SelfUILabel.text = "[4BAC4E]Entering[-] " + (LevelManager.Instance.ActiveLevelID < 0 ? "Pilot Training" : LevelManager.Instance.Levels[LevelManager.Instance.ActiveLevelID].LevelName);
    }
}
