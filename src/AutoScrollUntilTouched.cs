/*
 * Slowly sweeps a progress bar back and forth between 0 and 1 once Activate is called, and stops
 * as soon as the player starts dragging the scroll view. At 0.01 per second each sweep takes 100
 * seconds. Touching stops it until Activate runs again.
 */
using UnityEngine;

public class AutoScrollUntilTouched : MonoBehaviour {
   public UIProgressBar SelfProgressBar; 
   public UIScrollView ScrollView;

   bool HasBeenTouched = true;

   void Awake () {
      this.ScrollView.onDragStarted = new UIScrollView.OnDragNotification(this.Touched);
   }

   public void Activate () {
      this.HasBeenTouched = false;
   }

   bool IsIncrementing = true;

   void Update () {
      if (this.HasBeenTouched)
         return;

      this.SelfProgressBar.value += (this.IsIncrementing ? 1f : -1f) * Time.deltaTime * 0.01f;
      this.SelfProgressBar.value = Mathf.Clamp(this.SelfProgressBar.value, 0f, 1f);
      if (this.SelfProgressBar.value >= 1f)
         this.IsIncrementing = false;

      if (this.SelfProgressBar.value <= 0f)
         this.IsIncrementing = true;
   }

   public void Touched () {
      this.HasBeenTouched = true;
   }
}
