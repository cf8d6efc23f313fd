/*
 * Sets a widget's top and bottom anchor insets from the screen aspect ratio, so narrow screens get
 * the large margin and wide screens the small one. ExecuteOn picks whether this runs at Start, on
 * every enable or every frame, and it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdjustMarginByAspectRatio : MonoBehaviour {
   public enum ExecutionModes { OnStart, OnEnable, OnUpdate }
   public ExecutionModes ExecuteOn;
   public UIWidget SelfWidget;

   public float MinAspect = 1f;
   public float MaxAspect = 1.5f;
   public int MinMargin = 10;
   public int MaxMargin = 100;

   void UpdateMarginAdjustment () {
      float W = Screen.width;
      float H = Screen.height;

      float CurAspect = W/H;

      //LERP VALUES
      float T = Mathf.InverseLerp(MinAspect, MaxAspect, CurAspect);
      // InverseLerp clamps, so with the defaults an aspect of 1.25 gives T 0.5 and a margin of 55,
      // while 1.78 gives 10.
      int FinalMargin = Mathf.RoundToInt(Mathf.Lerp(MaxMargin, MinMargin, T));

      SelfWidget.topAnchor.absolute = -FinalMargin;
      SelfWidget.bottomAnchor.absolute = FinalMargin;
   }

   void Start () {
      if (ExecuteOn != ExecutionModes.OnStart)
         return;

      this.UpdateMarginAdjustment();  
   }
   void OnEnable () {
      if (ExecuteOn != ExecutionModes.OnEnable)
         return;
      this.UpdateMarginAdjustment();
   }
   void Update () {
      if (ExecuteOn != ExecutionModes.OnUpdate)
         return;

      this.UpdateMarginAdjustment();
   }
}
