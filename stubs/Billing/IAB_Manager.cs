// Stand-in for the in-app billing plug-in: answers unpaid, every purchase is refused and nothing granted (see README).
using UnityEngine;

public class IAB_Manager : MonoBehaviour
{
    public static IAB_Manager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        Debug.Log("IAB: billing service unavailable");
    }

    public void UpdateIABPrices()
    {
        Debug.Log("IAB: no prices (billing service unavailable)");
    }

    public void PurchaseItem(string ProductID)
    {
        Debug.Log("IAB: purchase of " + ProductID + " refused (unpaid), nothing granted");
    }
}
