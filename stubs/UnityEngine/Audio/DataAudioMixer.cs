// Stand-in for Unity's AudioMixer: exposed parameters keep their values (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            Parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return Parameters.TryGetValue(name, out value);
        }
    }
}
