/*
 * Turns the grayscale and noise image effects on while the level with ID 34 is being played, and
 * off for every other level. Flags are written only when they differ, and nothing changes outside
 * the in-game state.
 */
using UnityEngine;

public class BrokenCameraHandler : MonoBehaviour {
   public GrayscaleEffect SelfGrayscaleEffect;
   public NoiseAndGrain SelfNoiseAndGrain;

   void Update () {
      if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
         return;
      if (LevelManager.Instance.ActiveLevelID == 34) {
         if (!this.SelfGrayscaleEffect.isActiveAndEnabled)
            this.SelfGrayscaleEffect.enabled = true;

         if (!this.SelfNoiseAndGrain.isActiveAndEnabled)
            this.SelfNoiseAndGrain.enabled = true;
      } else {
         if (this.SelfGrayscaleEffect.isActiveAndEnabled)
            this.SelfGrayscaleEffect.enabled = false;

         if (this.SelfNoiseAndGrain.isActiveAndEnabled)
            this.SelfNoiseAndGrain.enabled = false;
      }
   }
}
