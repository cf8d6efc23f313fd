/*
 * Each frame, sets the gauge's right anchor to the water fraction and hides the gauge when the
 * level drops below zero.
 */
using UnityEngine;

public class WaterBarAdjust : MonoBehaviour
{

	public UIWidget SelfWidget;

	void Update ()
	{
		SelfWidget.rightAnchor.relative = WaterSprayerManager.Instance.WaterLevel;
		if (WaterSprayerManager.Instance.WaterLevel < 0.0f) {
			SelfWidget.alpha = 0;
		} else {
			SelfWidget.alpha = 1;
		}
	}
}
