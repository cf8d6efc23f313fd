/*
 * Fills the briefing labels from the active level's LevelManager data each time the screen is
 * enabled. It picks a random departure time within the level's time-of-day band and pushes it to
 * SkyboxManager. It then derives an arrival time from the level's fuel value plus a random extra.
 * Because the times are rolled in OnEnable, each opening of the screen can show and set a
 * different time.
 */
using UnityEngine;

public class BriefScreenManager : MonoBehaviour {
   public UILabel LevelTitleLabel;
   public UILabel WarningSectionLabel;
   public UILabel CoinsPerStarLabel;
   public UILabel BriefMessageLabel;

   void OnEnable () {
      int ID = LevelManager.Instance.ActiveLevelID;

      // Text in square brackets is NGUI colour markup: [FFA400] starts a colour and [-] ends it.
      this.LevelTitleLabel.text = "flight briefing - [FFA400]" + LevelManager.Instance.Levels[ID].LevelName.ToLower() + "[-]";

      this.WarningSectionLabel.text = "[444444]destination: [4CAF50]" + LevelManager.Instance.Levels[ID].Destination.ToLower() + "[-]\n";

      this.WarningSectionLabel.text += "weather: [FFA400]";
      switch (LevelManager.Instance.Levels[ID].Weather) {
         case LevelManager.WeatherStates.Clear:
            this.WarningSectionLabel.text += "clear";
            break;
         case LevelManager.WeatherStates.Cloudy:
            this.WarningSectionLabel.text += "cloudy";
            break;
         case LevelManager.WeatherStates.HeavyRain:
            this.WarningSectionLabel.text += "heavy rain";
            break;
         case LevelManager.WeatherStates.MidRain:
            this.WarningSectionLabel.text += "moderate rain";
            break;
         case LevelManager.WeatherStates.MinRain:
            this.WarningSectionLabel.text += "slight rain showers";
            break;
         case LevelManager.WeatherStates.Sunny:
            this.WarningSectionLabel.text += "sunny";
            break;
         case LevelManager.WeatherStates.ThunderStorms:
            this.WarningSectionLabel.text += "heavy thunder storms";
            break;
         default:
            this.WarningSectionLabel.text += "unknown";
            break;
      }

      this.WarningSectionLabel.text += "[-]\n";

      this.WarningSectionLabel.text += "departure time: [4CAF50]";
      int FinalSkyboxTime = 0;
      // Integer Random.Range excludes its upper bound, so minutes fall in 0–59 and Morning gives
      // hours 6–11.
      int IncreaseMinutes = Random.Range(0, 60);
      switch (LevelManager.Instance.Levels[ID].DepartureTime) {
         case LevelManager.TimeOfDay.Morning:
            FinalSkyboxTime = Random.Range(6, 12);
            break;
         case LevelManager.TimeOfDay.Midday:
            FinalSkyboxTime = Random.Range(12, 14);
            break;
         case LevelManager.TimeOfDay.Afternoon:
            FinalSkyboxTime = Random.Range(14, 16);
            break;
         case LevelManager.TimeOfDay.Dusk:
            FinalSkyboxTime = Random.Range(16, 20);
            break;
         case LevelManager.TimeOfDay.Night:
            // Night picks either hours 21–23 or hours 0–5, with equal chance.
            if (Random.value > 0.5f) {
               FinalSkyboxTime = Random.Range(21, 24);
            } else {
               FinalSkyboxTime = Random.Range(0, 6);
            }
            break;
         default:
            FinalSkyboxTime = Random.Range(0, 24);
            break;
      }
      // The skybox takes a fractional hour, so 14:30 is passed as 14.5.
      SkyboxManager.Instance.SetWantedTime(FinalSkyboxTime + IncreaseMinutes / 60f);


      // Single-digit hours and minutes get a leading zero, so 7 and 5 print as 07:05.
      this.WarningSectionLabel.text += ((FinalSkyboxTime.ToString().Length < 1) ? "00" : (FinalSkyboxTime.ToString().Length < 2) ? "0" : string.Empty) + FinalSkyboxTime.ToString() + ":" + ((IncreaseMinutes.ToString().Length < 1) ? "00" : (IncreaseMinutes.ToString().Length < 2) ? "0" : string.Empty) + IncreaseMinutes.ToString() + "[-]\n";

      // Flight duration in minutes is 960 × FuelValue plus 30 to 300 random minutes, capped at 960
      // (16 hours). A FuelValue of 0.5 with a roll of 2 gives 480 + 120 = 600, that is 10 h 00
      // min.
      int Duration = Mathf.RoundToInt(Mathf.Clamp((960f * LevelManager.Instance.Levels[ID].FuelValue) + 60f * Random.Range(0.5f, 5f), 0f, 960f));
      int FinalHours = Mathf.FloorToInt(Duration / 60);
      int FinalMinutes = Duration % 60;
      // Minutes past 60 carry into the hour and hours wrap at 24. Departing 22:45 on a 630-minute
      // flight, the 75 minutes carry one hour and arrival reads 09:15.
      int ArriveHours = (FinalSkyboxTime + FinalHours + Mathf.FloorToInt((IncreaseMinutes + FinalMinutes) / 60)) % 24;
      int ArriveMinutes = (IncreaseMinutes + FinalMinutes) % 60;
      this.WarningSectionLabel.text += "estimated arrival time: [FFA400]" + ((ArriveHours.ToString().Length < 1) ? "00" : (ArriveHours.ToString().Length < 2) ? "0" : string.Empty) + ArriveHours.ToString() + ":" + ((ArriveMinutes.ToString().Length < 1) ? "00" : (ArriveMinutes.ToString().Length < 2) ? "0" : string.Empty) + ArriveMinutes.ToString() + "[-][-]";


      this.CoinsPerStarLabel.text = "[459F49]$[-]:space:" + LevelManager.Instance.Levels[ID].BaseReward.ToString() + " + [459F49]$[-]:space:" + LevelManager.Instance.Levels[ID].RewardPerStar.ToString() + " per :star:";


      //Passenger or rental don't have to mention seats, default plane will not have passengers
      if (PlaneManager.Instance.Planes[SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID].Seats <= 2 && LevelManager.Instance.Levels[ID].BriefMessageNoPassengerOverride != string.Empty) {
         // Reached when the last-used plane in SaveDataManager has two seats or fewer and the
         // level supplies a no-passenger text. Otherwise the normal brief message shows.
         this.BriefMessageLabel.text = "[333333]" + LevelManager.Instance.Levels[ID].BriefMessageNoPassengerOverride.ToLower() + "[-]";
      } else {
         this.BriefMessageLabel.text = "[333333]" + LevelManager.Instance.Levels[ID].BriefMessage.ToLower() + "[-]";
      }
   }
}
