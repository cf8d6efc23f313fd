/*
 * Shows the saved coin total in a colored label and animates it toward new totals.
 */
using UnityEngine;

public class TotalCoinsHandler : MonoBehaviour {

    public UILabel SelfUILabel;

    public void UpdateTotalCoinsLabel(bool InstantSet = false)
    {
        WantedValue = SaveDataManager.Instance.CoinInfo;

        if (InstantSet)
        {
            LerpProgress = 1f;
            CurLerpValue = WantedValue;
            SetCoinValue(WantedValue);
        }
        else
        {
            // Restarts the count from the value currently shown.
            LerpProgress = 0f;
        }
    }

    private float LerpProgress, CurLerpValue;
    private float WantedValue;

    void Update()
    {
        if(LerpProgress < 1f)
        {
            LerpProgress += Time.deltaTime / 5f;
            LerpProgress = Mathf.Clamp(LerpProgress, 0f, 1f);

            // Lerping from the shown value with a growing factor eases out, and the factor reaches
            // 1 after 5 s, landing exactly on the target.
            CurLerpValue = Mathf.Lerp(CurLerpValue, WantedValue, LerpProgress);

            SetCoinValue(CurLerpValue);
        }
    }

    private void SetCoinValue(float CoinValue)
    {
        // N0 adds thousands separators and drops decimals.
        this.SelfUILabel.text = "[459F49]$[-]:space:[FFFFFF]" + CoinValue.ToString("N0") + "[-]";
    }
}
