/*
 * Serializable per-level briefing and setup data edited in the Inspector: rewards, star
 * requirement, destination, departure time, weather, fuel and briefing texts.
 */
using UnityEngine;

[System.Serializable]
public class LevelData{
	public string LevelName;
	public string Icon;

	public int BaseReward;
	public int RewardPerStar;
	public int FreeFlightReqStars;
	public string Destination;

	public LevelManager.TimeOfDay DepartureTime;
	public LevelManager.WeatherStates Weather;

	public float FuelValue;

	[TextArea(1, 15)]
	public string BriefMessage;

	[TextArea(1, 15)]
	public string BriefMessageNoPassengerOverride;
}
