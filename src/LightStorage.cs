/*
 * Serializable record that pairs a cockpit action with a light renderer, plus that light's on and
 * flashing state, its interval and its last flash time.
 */
using UnityEngine;

[System.Serializable]
public class LightStorage {
   public CockpitManager.CockpitActionRefs LightReference;
   public bool IsActive {
      get;set;
   }
   public Renderer LightRenderer;
   public bool IsFlashing {
      get;
      set;
   }
   public float FlashInterval {
      get;
      set;
   }
   public float LastFlashTime {
      get;
      set;
   }
}
