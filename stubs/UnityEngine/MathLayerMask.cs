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

        public int value { get { return Mask; } set { Mask = value; } }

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

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? LayerNames[layer] ?? string.Empty : string.Empty;
        }

        public static int GetMask(params string[] layerNames)
        {
            int Result = 0;
            foreach (string Name in layerNames)
            {
                int Layer = NameToLayer(Name);
                if (Layer >= 0)
                {
                    Result |= 1 << Layer;
                }
            }
            return Result;
        }
    }
}
