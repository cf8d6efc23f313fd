/*
 * Shows the earned money after a plus and dollar sign, formatted N0 with group separators, e.g.
 * 12500 as 12,500.
 */
using UnityEngine;

public class DisplayMoneyEarned : MonoBehaviour
{
    UILabel SelfUILabel;
    public static DisplayMoneyEarned Instance;

    void Awake()
    {
        Instance = this;
        SelfUILabel = GetComponent<UILabel>();
    }

    public void SetMoneyEarned(int MoneyEarned)
    {
        SelfUILabel.text = "+:space:[459F49]$[-]:space:" + MoneyEarned.ToString("N0");
    }
}
