// Stand-in for Unity's LayerMask (headless; see README).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        // The project's layer table: Unity's built-in layers, then from 8 the layers the game names.
        private static readonly string[] LayerNames = BuildLayerNames();

        private int Mask;

        private static string[] BuildLayerNames()
        {
            string[] Names = new string[32];
            Names[0] = "Default";
            Names[1] = "TransparentFX";
            Names[2] = "Ignore Raycast";
            Names[4] = "Water";
            Names[5] = "UI";
            Names[8] = "Ground";
            Names[9] = "Buildings";
            Names[10] = "Motorcycle";
            Names[11] = "Trigger";
            Names[12] = "Plane";
            return Names;
        }

        public static implicit operator int(LayerMask mask) { return mask.Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask Result = new LayerMask();
            Result.Mask = intVal;
            return Result;
        }

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : Array.IndexOf(LayerNames, layerName);
        }
    }
}
