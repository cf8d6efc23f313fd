/*
 * Shows the water level as a rounded percentage; for example, 0.456 displays as 46%.
 */
using UnityEngine;

public class WaterLabelAdjust : MonoBehaviour
{

	public UILabel SelfLabel;
	// Update is called once per frame
	void Update ()
	{
		SelfLabel.text = "WATER - " + Mathf.RoundToInt (WaterSprayerManager.Instance.WaterLevel * 100) + "%";
	}
}
