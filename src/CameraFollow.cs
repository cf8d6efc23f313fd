/*
 * Drives the flight camera toward one of the current plane's camera views, chosen by index from
 * that plane's CameraData. SetCameraView caches the view's transform and flags, sets the culling
 * mask and snaps the camera there. Update then follows the cached view each frame, easing position
 * and rotation as CameraSettings allows. ForceLookAt overrides this to face a given object from a
 * fixed offset until the next SetCameraView, and UnLinkCamera clears the view so that Update stops
 * moving the camera.
 */
using UnityEngine;

[System.Serializable]
public class CameraSettings {
   public bool LerpPosition = true;
   public float LerpPositionSpeed = 5f;

   public bool LerpAngle = true;
   public float LerpAngleSpeedX = 5f;
   /// <summary>
   /// The Y speed is used only by the default follow branch; the other eased branches use the X
   /// speed.
   /// </summary>
   public float LerpAngleSpeedY = 3f;
   public float LerpAngleSpeedZ = 5f;
}

public class CameraFollow : MonoBehaviour {
   /// <summary>
   /// Null until SetCameraView runs. While it is null, Update leaves the camera where it is.
   /// </summary>
   private Transform CachedActiveCameraView = null;
   private bool CachedIsLookingAtPlane = false;
   private bool CachedNoRotations = false;
   private bool CachedLerpAngle = false;
   private GameObject CachedForceLookAt = null;

   public int ActiveCameraID {
      get;
      private set;
   }

   void Awake () {
      // SetCameraView can run before Awake, so both places run Init lazily.
      if (this.SelfCamera == null)
         this.Init();
   }
      

   Camera SelfCamera;
   void Init () {
      this.SelfCamera = this.GetComponent<Camera>();
   }



   public LayerMask CullingMaskWithoutPlane;
   public LayerMask CullingMaskWithPlane;
   public Rigidbody SelfRigidbody;
   public CameraSettings Settings = new CameraSettings();



   public void SetEnabled (bool IsEnabled) {
      this.gameObject.SetActive(IsEnabled);
   }
   void Update () {
      if (!this.CachedActiveCameraView)
         return;

      if (this.CachedForceLookAt) {
         this.transform.position = this.CachedForceLookAt.transform.position + new Vector3(9.35f, 3.76f, -10.06f);
      } else {
         if (this.Settings.LerpPosition) {
            // Each frame moves a fraction of speed × deltaTime of the remaining gap. At speed 5
            // and 60 fps that is about 8%, so the camera trails the view.
            this.transform.position = Vector3.Lerp(this.transform.position, this.CachedActiveCameraView.position, this.Settings.LerpPositionSpeed * Time.deltaTime);
         } else {
            this.transform.position = this.CachedActiveCameraView.position;
         }
      }

      if (this.CachedForceLookAt) {
         this.transform.LookAt(this.CachedForceLookAt.transform);
      } else if (this.CachedNoRotations) {
         // Either the global setting or the view's own LerpAngles flag enables easing here, at the
         // X speed.
         if (this.Settings.LerpAngle || this.CachedLerpAngle) {
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, this.CachedActiveCameraView.rotation, this.Settings.LerpAngleSpeedX * Time.deltaTime);
         } else {
            this.transform.rotation = this.CachedActiveCameraView.rotation;
         }
         
      } else if (this.CachedIsLookingAtPlane) {     
         Vector3 LookDirection = (FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneCameraLookAtPos.position - this.transform.position).normalized;
         Vector3 PlaneRot = Quaternion.LookRotation(LookDirection).eulerAngles;

         if (this.Settings.LerpAngle) {
            // Only pitch is eased; yaw and roll are set straight to face the plane.
            this.transform.rotation = Quaternion.Euler(Mathf.LerpAngle(this.transform.rotation.eulerAngles.x, PlaneRot.x, this.Settings.LerpAngleSpeedX * Time.deltaTime), PlaneRot.y, PlaneRot.z);
         } else {
            this.transform.rotation = Quaternion.Euler(PlaneRot);
         }
      } else {
         if (this.Settings.LerpAngle) {
            Vector3 PlaneEulerAngles = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.rotation.eulerAngles;
            // LerpAngle takes the short way round the 0/360 wrap, so easing from 350 to 10 degrees
            // passes through 0.
            this.transform.rotation = Quaternion.Euler(
               Mathf.LerpAngle(this.transform.rotation.eulerAngles.x, PlaneEulerAngles.x, this.Settings.LerpAngleSpeedX * Time.deltaTime),
               Mathf.LerpAngle(this.transform.rotation.eulerAngles.y, PlaneEulerAngles.y, this.Settings.LerpAngleSpeedY * Time.deltaTime),
               Mathf.LerpAngle(this.transform.rotation.eulerAngles.z, PlaneEulerAngles.z, this.Settings.LerpAngleSpeedZ * Time.deltaTime)
            );
         } else {
            this.transform.rotation = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.rotation;
         }
         
      }
   }

   
   

   public void NextCameraView () {
      int MaxCameraViews = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].CameraData.Count;
      // Indices wrap: with three views, next from 2 goes to 0, and previous from 0 goes to 2.
      if (this.ActiveCameraID + 1 >= MaxCameraViews) {
         this.SetCameraView(0);
      } else {
         this.SetCameraView(this.ActiveCameraID+1);
      }
   }
   public void PrevCameraView () {
      int MaxCameraViews = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].CameraData.Count;
      if (this.ActiveCameraID - 1 < 0) {
         this.SetCameraView(MaxCameraViews - 1);
      } else {
         this.SetCameraView(this.ActiveCameraID - 1);
      }
   }

   public void ForceLookAt (GameObject Obj) {
      this.SelfCamera.cullingMask = this.CullingMaskWithPlane;
      this.CachedForceLookAt = Obj;
   }
   /// <summary>
   /// Only the mask changes; the next SetCameraView resets it by view ID.
   /// </summary>
   public void ForceShowPlane () {
      this.SelfCamera.cullingMask = this.CullingMaskWithPlane;
   }

   public void SetCameraView (int ID) {
      if (this.SelfCamera == null)
         this.Init();

      this.ActiveCameraID = ID;

      //Assign Local Variables
      this.CachedActiveCameraView = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].CameraData[ActiveCameraID].CamTransform;
      this.CachedIsLookingAtPlane = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].CameraData[ActiveCameraID].LookAtPlane;
      this.CachedNoRotations = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].CameraData[ActiveCameraID].NoRotations;
      this.CachedLerpAngle = FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].CameraData[ActiveCameraID].LerpAngles;

      //Apply Culling Mask
      switch (ID) {
         // Only IDs 0 to 2 set a mask. View 0 hides the plane layers, views 1 and 2 show them, and
         // higher IDs keep the previous mask.
         case 0: this.SelfCamera.cullingMask = this.CullingMaskWithoutPlane; break;
         case 1: this.SelfCamera.cullingMask = this.CullingMaskWithPlane; break;
         case 2: this.SelfCamera.cullingMask = this.CullingMaskWithPlane; break;
      }


      //Apply Instant
      this.transform.position = this.CachedActiveCameraView.position;
      // Snapping gives Update's per-frame easing a start at the new view, so the camera does not
      // sweep from the old one. Choosing a view also ends any ForceLookAt.
      this.transform.rotation = this.CachedActiveCameraView.rotation;

      this.CachedForceLookAt = null;
   }

   public void UnLinkCamera () {
      this.ActiveCameraID = 0;
      this.CachedActiveCameraView = null;
   }
}
