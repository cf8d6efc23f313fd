/*
 * Keeps one singleton that switches the briefing between its help panel and its mission panel,
 * deactivating one before activating the other.
 */
using UnityEngine;

public class BriefObjectiveManager : MonoBehaviour {
   public static BriefObjectiveManager Instance;

   public GameObject HelpObjective;
   public GameObject MissionObjective;

   void Awake () {
      Instance = this;
   }

   public void SwitchToHelpObjective () {
      this.MissionObjective.SetActive(false);
      this.HelpObjective.SetActive(true);
   }
   public void SwitchToMissionObjective () {
      this.HelpObjective.SetActive(false);
      this.MissionObjective.SetActive(true);
   }
}
