/*
 * Turns an arrow toward the current flight destination while the level is being played; Is2D picks
 * whether it is a 3D renderer or an NGUI sprite. Each frame it hides the arrow on free-flight
 * levels and shows it otherwise. It then rotates the arrow from the direction between the current
 * plane and FlightManager's target.
 */
using UnityEngine;

public class ArrowPointer : MonoBehaviour {
   public bool Is2D = false;
   Renderer SelfRenderer;
   UISprite SelfSprite;
   void Awake () {
      if (!this.Is2D) {
         SelfRenderer = this.GetComponent<Renderer>();
         return;      
      }

      SelfSprite = this.GetComponent<UISprite>();
   }
   void Update () {
      // Nothing updates outside the in-game state, so the arrow keeps its last visibility and
      // angle.
      if (LevelManager.Instance == null || LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
         return;

      if (LevelManager.Instance.IsLevelFreeFlight(LevelManager.Instance.ActiveLevelID)) {
         if (!this.Is2D) {
            if (SelfRenderer != null && SelfRenderer.enabled)
               SelfRenderer.enabled = false;
         } else {
            if (SelfSprite != null && SelfSprite.enabled)
               SelfSprite.enabled = false;
         }
      } else {
         if (!this.Is2D) {
            if (SelfRenderer != null && !SelfRenderer.enabled)
               SelfRenderer.enabled = true;
         } else {
            if (SelfSprite != null && !SelfSprite.enabled)
               SelfSprite.enabled = true;
         }
      }


      int CurPlane = PlaneManager.Instance.CurrentPlane;


      //Get the angle towards the destination
      Quaternion Rot = Quaternion.LookRotation((FlightManager.Instance.CurrentTargetDestination - FlightManager.Instance.FlightHandlerList[CurPlane].transform.position).normalized);

      if (this.Is2D) {            
         // Removing the plane's rotation leaves the destination's heading relative to the plane.
         // Its yaw is negated for the sprite because a positive Z turn goes the other way round.
         Quaternion FinalRotation = Rot * Quaternion.Inverse(FlightManager.Instance.FlightHandlerList[CurPlane].transform.rotation);
         this.transform.localEulerAngles = new Vector3(0f, 0f, -FinalRotation.eulerAngles.y);
         return;
      }

      //Get rotation x and y from the player so the arrow doesn't flip
      float PlaneXRot = FlightManager.Instance.FlightHandlerList[CurPlane].transform.rotation.eulerAngles.x;
      float PlaneYRot = FlightManager.Instance.FlightHandlerList[CurPlane].transform.rotation.eulerAngles.y;
      // Roll stays at zero. The arrow then slerps toward the destination rotation with this
      // removed, at 2 × deltaTime per frame, easing in over several frames.
      Quaternion PlaneRot = Quaternion.Euler(new Vector3(PlaneXRot, PlaneYRot, 0f));




      //Calculate final angle
      this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Rot * Quaternion.Inverse(PlaneRot), Time.deltaTime * 2f);
   }
}
