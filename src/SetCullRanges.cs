/*
 * Limits how far the camera draws the Default and Buildings layers to one range, 2000 by default
 * and applied in Awake. Every other layer stays at 0, which Unity treats as the far clip plane.
 */
using UnityEngine;

public class SetCullRanges : MonoBehaviour {

    public Camera SelfCamera;
    public int MinorObjectViewDistance = 2000;

    // Use this for initialization
    void Awake () {
        SetCullRange(MinorObjectViewDistance);
    }

    public void SetCullRange (int CullRangeAmount) {
        if(!SelfCamera) {
            Debug.Log("No camera set for SetCullRanges.cs!", gameObject);
            return;
        }

        float[] distances = new float[32];
        // Apply custom distances for specific layers
        distances[LayerMask.NameToLayer("Default")] = CullRangeAmount;
        distances[LayerMask.NameToLayer("Buildings")] = CullRangeAmount;
        SelfCamera.layerCullDistances = distances;
    }
}
