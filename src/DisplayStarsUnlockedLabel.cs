/*
 * Provides a static-access label for the end-of-level summary, showing how many stars were newly
 * unlocked and the score as a rounded percentage.
 */
using UnityEngine;

public class DisplayStarsUnlockedLabel : MonoBehaviour
{
    private UILabel SelfUILabel;

    public static DisplayStarsUnlockedLabel Instance;

    void Awake()
    {
        Instance = this;
        SelfUILabel = GetComponent<UILabel>();
    }

    public void SetDisplayStarsUnlocked(int TotalNew, float Score)
    {
        // Score is a fraction. For example, 0.856 becomes 86%. The [c] and colour tags are NGUI
        // label markup.
        SelfUILabel.text = "Stars Unlocked!\n[c]" + "[FF8800](" + TotalNew + " new!) " + "[55FF33](Score: " + Mathf.RoundToInt(Score * 100) + "%)[-][/c]" ;
    }
}
