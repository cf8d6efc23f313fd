/*
 * Holds a label that other code fills through the static Instance. It maps a LevelManager failure
 * reason to a short player-facing sentence.
 */
using UnityEngine;

public class DisplayShortFailureReason : MonoBehaviour
{
    private UILabel SelfUILabel;

    public static DisplayShortFailureReason Instance;

    void Awake()
    {
        // Instance points at whichever copy ran Awake last, so callers reach this label without a
        // reference.
        Instance = this;
        SelfUILabel = GetComponent<UILabel>();
    }

    /// <summary>
    /// Overwrites the label text on every call. The last reason set is the one shown.
    /// </summary>
    public void SetShortFailReason(LevelManager.FailureReason FailReason)
    {
        switch (FailReason)
        {
            case LevelManager.FailureReason.Crashed:
                SelfUILabel.text = "Crashed!";
                break;
            case LevelManager.FailureReason.TimeUp:
                SelfUILabel.text = "Ran out of time!";
                break;
            case LevelManager.FailureReason.JeepMissed:
                SelfUILabel.text = "Cargo drop missed the target location!";
                break;
            case LevelManager.FailureReason.ShotDown:
                SelfUILabel.text = "Plane shot down! You didn't reach the target altitude in time!";
                break;
            // Unknown, and any enum value without its own case, falls through to the generic
            // "Failed!" text.
            case LevelManager.FailureReason.Unknown:
            default:
                SelfUILabel.text = "Failed!";
                break;
                
        }
        
    }


    
}
