// Stand-in for Unity's ParticleSystem: it keeps its play state and emission settings, no particles are simulated (headless; see README).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }
        }

        // A copy still reaches its particle system, as in Unity.
        public struct EmissionModule
        {
            private readonly ParticleSystem System;

            internal EmissionModule(ParticleSystem system)
            {
                System = system;
            }

            public bool enabled
            {
                get { return System.EmissionEnabled; }
                set { System.EmissionEnabled = value; }
            }

            public MinMaxCurve rate
            {
                get { return System.EmissionRate; }
                set { System.EmissionRate = value; }
            }
        }

        private bool EmissionEnabled = true;
        private MinMaxCurve EmissionRate = new MinMaxCurve(10f);
        private bool Playing;
        private bool Paused;

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public bool enableEmission
        {
            get { return EmissionEnabled; }
            set { EmissionEnabled = value; }
        }

        public float emissionRate
        {
            get { return EmissionRate.constant; }
            set { EmissionRate = new MinMaxCurve(value); }
        }

        public void Play(bool withChildren = true)
        {
            ForEach(withChildren, System => { System.Playing = true; System.Paused = false; });
        }

        private void ForEach(bool WithChildren, Action<ParticleSystem> Apply)
        {
            Apply(this);
            if (WithChildren)
            {
                foreach (ParticleSystem Child in GetComponentsInChildren<ParticleSystem>(true))
                {
                    if (Child != this)
                    {
                        Apply(Child);
                    }
                }
            }
        }
    }
}
