/*
 * Shows a level's pilot rating and feedback lines on the review labels, and keeps the best rating
 * for each level in PlayerPrefs under a key built from the active level ID.
 */
using UnityEngine;

public class FlightReview : MonoBehaviour {

    public static FlightReview Instance;
	public UILabel FlightReviewTitle;
	public UILabel PilotRatingTitle;
    public UILabel BlueLabelTitle;
    public UILabel PilotRatingLabel;
    public UILabel FeedbackLabel;

    void OnEnable () { Instance = this; }

    public void UpdateValues(BetterList<string> Feedback, float Score = 0f)
    {
        // Score is a 0 to 1 fraction turned into a whole percent, for example 0.874 becomes 87.
        int ScorePercent = Mathf.RoundToInt(Score * 100f);
        // Score 0 - 100
        if (PilotRatingLabel != null)
            PilotRatingLabel.text = ScorePercent.ToString() + "%";

		FlightReviewTitle.text = "Pilot Flight Review (Level " + LevelManager.Instance.ActiveLevelID + ")";
		
        // Try display some feedback
        string FullMessage = string.Empty;
        // Each feedback entry becomes its own "- " line, so two entries give two bulleted lines
        // and an empty list leaves only the colour tags.
        foreach (string fb in Feedback)
			FullMessage += "- " + fb + "\n";
        FeedbackLabel.text = "[000000]" + FullMessage + "[-]";

        if (PilotRatingLabel != null)
        {
            // The -1 default means the first rating for a level is always stored, even a score of
            // 0.
            int BestScore = PlayerPrefs.GetInt("PilotRating_" + LevelManager.Instance.ActiveLevelID, -1);
            if (ScorePercent > BestScore)
                PlayerPrefs.SetInt("PilotRating_" + LevelManager.Instance.ActiveLevelID,ScorePercent);
        }
    }
}
