/*
 * Chooses a hint for flights rated below three stars, and clears it at three or more.
 */
using UnityEngine;

public class Display5StarsHint : MonoBehaviour
{
    UILabel SelfUILabel;
    public static Display5StarsHint Instance;

    void Awake()
    {
        Instance = this;
        SelfUILabel = GetComponent<UILabel>();
    }

    public void UpdateMessage(bool DidCollectBonus, int StarsTotal)
    {
        if (StarsTotal < 3)
        {
            // A collected bonus overrides the per-count hints, so a 1- or 2-star flight with the
            // bonus gets the passenger message.
            if (DidCollectBonus)
            {
                SelfUILabel.text = "Bonus star collected but the passengers weren't happy with the flight!";
            }
            else
            {
                switch (StarsTotal)
                {
                    case 0: SelfUILabel.text = "No stars?!? Review the passenger feedback for tips on what went wrong!"; break;
                    case 1: SelfUILabel.text = "Collect the bonus star and review passenger feedback to earn more stars!"; break;
                    case 2: SelfUILabel.text = "Collect the bonus star during a 2 star flight to earn 3 stars!"; break;
                    // Only negative totals reach here, and they clear the label.
                    default: SelfUILabel.text = string.Empty; break;
                }
            }
        }
        else
        {
            SelfUILabel.text = string.Empty;
        }
    }
}
