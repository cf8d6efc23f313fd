/*
 * Switches a label between NO and YES on each click, starting at NO.
 */
using UnityEngine;

public class debugSetLodQuality : MonoBehaviour {
	public UILabel LodLevelLabel;

	void OnClick () {
		LodLevelLabel.text = (LodLevelLabel.text == "NO") ? "YES" : "NO";
	}

	// Use this for initialization
	void Start () {
	LodLevelLabel.text = "NO";
	}
}
