/*
 * Each time it is shown, rebuilds the feedback text: a passenger or co-pilot heading chosen by the
 * active cockpit, then the judged feedback lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisplayPassengerFeedback : MonoBehaviour
{
    UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        SelfUILabel.text = string.Empty;

        // ActiveCockpitID must be a valid index into Cockpits when this runs.
        if (CockpitManager.Instance.Cockpits[CockpitManager.Instance.ActiveCockpitID].HasPassengers == true)
        {
            SelfUILabel.text += "Passenger comments:\n[c]";
        }
        else
        {
            SelfUILabel.text += "Co-pilot feedback:\n[c]";
        }

        if (ScoreJudgement.Instance != null && ScoreJudgement.Instance.PassengerFeedback != null)
        {
            List<string> TextList = ScoreJudgement.Instance.PassengerFeedback;

            for (int i = 0; i < TextList.Count; i++)
            {
                // Each entry gets a leading dash and a newline between entries but not after the
                // last; an empty list leaves just the heading.
                SelfUILabel.text += "- " + TextList[i] + (i + 1 < TextList.Count ? "\n" : string.Empty);
            }
        }
        else
        {
            SelfUILabel.text += "No comments!\n\n\n\n";
        }

        SelfUILabel.text += "[/c]";
    }
}
