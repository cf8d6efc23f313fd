/*
 * Changes the saved coin balance with checks, then saves it and refreshes the coin label.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour
{
    public static CoinsManager Instance;
    public TotalCoinsHandler TotalCoinsLabelHandler;
    SaveDataManager SDMRef;

    void Awake()
    {
        Instance = this;
        SDMRef = SaveDataManager.Instance;
    }

    public bool HasEnoughCoins(int Amount)
    {
        return (SDMRef.CoinInfo >= Amount);
    }

    public void GiveCoins(int Amount)
    {
        // Only positive amounts are added and a negative sum is refused; the save and label
        // refresh run even when nothing changed.
        if (Amount > 0 && (SDMRef.CoinInfo + Amount) >= 0) { SDMRef.CoinInfo += Amount; }

        OnCoinValueChanged();
    }

    public void RemoveCoins(int Amount)
    {
        // Removal is refused if it would leave fewer than zero coins.
        if (Amount > 0 && (SDMRef.CoinInfo - Amount) >= 0) { SDMRef.CoinInfo -= Amount; }
        
        OnCoinValueChanged();
    }

    public void OnCoinValueChanged(bool InstantSet = false)
    {
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Coins);
        TotalCoinsLabelHandler.UpdateTotalCoinsLabel(InstantSet);
    }
}
