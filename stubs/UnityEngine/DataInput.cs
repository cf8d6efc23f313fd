// Stand-in for Unity's Input and KeyCode (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        Alpha1, Alpha2,
        A, D, S, U, W, Y,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    // The game reads; the host (player, tests) writes through PressKey, ReleaseKey and the setters.
    public static class Input
    {
        private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }

        public static void PressKey(KeyCode key)
        {
            if (Held.Add(key))
            {
                Down.Add(key);
            }
        }

        public static void ReleaseKey(KeyCode key)
        {
            if (Held.Remove(key))
            {
                Up.Add(key);
            }
        }

        public static void EndFrame()
        {
            Down.Clear();
            Up.Clear();
        }

        public static void Reset()
        {
            Held.Clear();
            EndFrame();
            acceleration = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Up.Contains(key); }

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return KeyAxis(KeyCode.RightArrow, KeyCode.D) - KeyAxis(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical":
                    return KeyAxis(KeyCode.UpArrow, KeyCode.W) - KeyAxis(KeyCode.DownArrow, KeyCode.S);
                default:
                    // Unknown axis names give 0 here; Unity throws an ArgumentException for an
                    // axis that is not set up.
                    return 0f;
            }
        }

        public static float GetAxis(string axisName)
        {
            // GetAxis equals GetAxisRaw here with no smoothing; Unity eases GetAxis by the axis's
            // sensitivity and gravity.
            return GetAxisRaw(axisName);
        }

        private static float KeyAxis(KeyCode first, KeyCode second)
        {
            return GetKey(first) || GetKey(second) ? 1f : 0f;
        }
    }
}
