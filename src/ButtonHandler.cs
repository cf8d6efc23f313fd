/*
 * Moves a cockpit button 0.01 inward on local Z while pressed, or moves its first child when
 * SwitchChild is set. Each press and release is reported with its action to the active cockpit
 * handler.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {
   public string ButtonName;
   public CockpitManager.CockpitActionRefs ButtonAction;
   public bool SwitchChild = false;
   bool HasDoneInit = false;
   Vector3 InitialPosition;

   void Awake () {
      if (!this.HasDoneInit) {
         this.Init();
      }
   }
   void Init () {
      this.HasDoneInit = true;


      // The rest position is captured once and every press offsets from it, so repeated presses
      // never drift. SetButton runs Init itself in case it is called before Awake.
      this.InitialPosition = (!this.SwitchChild) ? this.transform.localPosition : this.transform.GetChild(0).localPosition;
   }

   void OnPress(bool IsDown) {
      this.SetButton(IsDown);
   }

   public void SetButton(bool State) {
      if (!this.HasDoneInit)
         this.Init();

      Vector3 TargetPosition = this.InitialPosition + (State ? new Vector3(0f, 0f, -0.01f) : Vector3.zero);

      if (!this.SwitchChild) {
         this.transform.localPosition = TargetPosition;
      } else {
         this.transform.GetChild(0).localPosition = TargetPosition;
      }

      CockpitManager.Instance.GetActiveCockpitHandler().NotifyButtonChange(this.ButtonAction, State);
   }
}
