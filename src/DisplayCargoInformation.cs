/*
 * Rebuilds the cargo summary each frame, with NGUI color tags around title and values; weight is
 * per-unit weight times units, to two decimals.
 */
using UnityEngine;

public class DisplayCargoInformation : MonoBehaviour
{
    UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();
    }
	
	void Update ()
    {
        SelfUILabel.text = "[3AF068]Cargo Information[-]\n\n" +
                           "Total Units: [55DDDD]" + JeepDropManager.Instance.TotalCargo.ToString() + "[-]\n" +
                           "Weight: [55DDDD]" + (JeepDropManager.Instance.CargoWeight * JeepDropManager.Instance.TotalCargo).ToString("F2") + "[-]";
    }
}
