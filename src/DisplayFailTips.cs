/*
 * Fills the failure screen with tips chosen by the reason the level failed, reached through the
 * static Instance set in Awake. Each call clears the label, then appends a colored heading and
 * four tip lines for that reason.
 */
using UnityEngine;

public class DisplayFailTips : MonoBehaviour
{
    UILabel SelfUILabel;
    public static DisplayFailTips Instance;

    void Awake()
    {
        Instance = this;

        SelfUILabel = GetComponent<UILabel>();
    }

    public void SetFailTipsReason(LevelManager.FailureReason FailReason)
    {
        // Clearing first keeps tips from an earlier failure from piling up, since every case
        // appends to the text.
        SelfUILabel.text = string.Empty;

        switch (FailReason)
        {
            // These crash tips are repeated word for word in the Unknown case below.
            case LevelManager.FailureReason.Crashed:
                SelfUILabel.text += "[FFCA28]Crash Prevention Tips![-]\n";
                SelfUILabel.text += "- Lower the throttle early to slowly appropach the runway\n";
                SelfUILabel.text += "- The landing runway lights help judge your landing angle\n";
                SelfUILabel.text += "- Only Sea Planes can land on the water safely\n";
                SelfUILabel.text += "- Lower your landing gear during flight for better control";
                break;

            // Running out of time gets speed and routing tips plus two of the landing tips.
            case LevelManager.FailureReason.TimeUp:
                SelfUILabel.text += "[FFCA28]Time Management Tips![-]\n";
                SelfUILabel.text += "- Raise your throttle to maximum during flight\n";
                SelfUILabel.text += "- Don't make detours! Follow your GPS directly to the destination\n";
                SelfUILabel.text += "- The landing runway lights help judge your landing angle\n";
                SelfUILabel.text += "- Lower your landing gear during flight for better control";
                break;

            // Missed cargo drops get tips about finding drop points, opening the door and aiming.
            case LevelManager.FailureReason.JeepMissed:
                SelfUILabel.text += "[FFCA28]Cargo Dropping Tips![-]\n";
                SelfUILabel.text += "- Look for the orange flare smoke for the drop points\n";
                SelfUILabel.text += "- Unlock the cargo door in preperation for drops\n";
                SelfUILabel.text += "- Drop the cargo within the large red target on the ground\n";
                SelfUILabel.text += "- Each drop point is different, follow your GPS to the next location after each drop\n";
                break;

            // Any reason without its own case falls through to the Unknown tips, so any other
            // FailureReason value shows the crash tips.
            default:
            case LevelManager.FailureReason.Unknown:
                SelfUILabel.text += "[FFCA28]Crash Prevention Tips![-]\n";
                SelfUILabel.text += "- Lower the throttle early to slowly appropach the runway\n";
                SelfUILabel.text += "- The landing runway lights help judge your landing angle\n";
                SelfUILabel.text += "- Only Sea Planes can land on the water safely\n";
                SelfUILabel.text += "- Lower your landing gear during flight for better control";
                break;
        }
    }
}
