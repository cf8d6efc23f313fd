/*
 * Routes an NGUI click on a briefing button to the BriefObjectiveManager singleton, which shows
 * the help or the mission panel according to the button's type.
 */
using UnityEngine;

public class BriefObjectiveSwitchHandler : MonoBehaviour {
   public enum ButtonTypes { HelpButton, ReturnButton }
   public ButtonTypes CurrentButton;

   void OnClick () {
      switch (this.CurrentButton) {
         case ButtonTypes.HelpButton:
            BriefObjectiveManager.Instance.SwitchToHelpObjective();
            break;
         case ButtonTypes.ReturnButton:
            BriefObjectiveManager.Instance.SwitchToMissionObjective();
            break;
      }
   }
}
