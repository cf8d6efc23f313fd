// Stand-in for the billing plug-in's price label component (GameManager.PriceHandlers); no prices arrive (see README).
using UnityEngine;

public class IAB_PriceHandler : MonoBehaviour
{
}
