// Stand-in for UnityEngine (Unity engine): ParticleSystem. Counts particles instead of drawing them: it emits for its
// duration (repeating when looping), each particle lives for the start lifetime; advanced in scaled time each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Particles are only ages in a list. Update ages each one and drops it at the start lifetime.
    /// While emitting, it adds rate times emitting time to a fractional debt and emits the whole
    /// part, capped at the maximum count: at rate 10 and 0.25 s steps that gives 2, 3, 2, 3
    /// particles.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }
            public Color color;
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        /// <summary>The main settings; its setters write through to the system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            /// <summary>
            /// Only the gradient's single color is kept, whereas Unity's MinMaxGradient also has
            /// gradient, two-color and random modes.
            /// </summary>
            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value.color; } }
        }

        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Loop = true;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private Color m_StartColor = Color.white;
        [SerializeField] private float m_StartLifetime = 5f;
        [SerializeField] private int m_MaxParticles = 1000;
        [SerializeField] private bool m_EmissionEnabled = true;
        [SerializeField] private float m_RateOverTime = 10f;

        [System.NonSerialized] private bool m_Playing;
        [System.NonSerialized] private bool m_Emitting;
        [System.NonSerialized] private bool m_Paused;
        [System.NonSerialized] private float m_Time;
        [System.NonSerialized] private float m_EmitDebt;
        [System.NonSerialized] private List<float> m_Ages = new List<float>();

        public MainModule main { get { return new MainModule(this); } }

        public bool isEmitting { get { return m_Emitting && !m_Paused; } }

        private List<float> Ages { get { if (m_Ages == null) m_Ages = new List<float>(); return m_Ages; } }

        public void Play()
        {
            if (!m_Paused && !m_Playing) { m_Time = 0f; m_EmitDebt = 0f; }
            m_Playing = true;
            m_Emitting = true;
            m_Paused = false;
        }

        public void Pause() { if (m_Playing) m_Paused = true; }

        /// <summary>Stops emitting; live particles run out their lifetime.</summary>
        public void Stop()
        {
            m_Emitting = false;
            m_Paused = false;
            if (Ages.Count == 0) m_Playing = false;
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count && Ages.Count < m_MaxParticles; i++) Ages.Add(0f);
        }

        private void OnEnable()
        {
            if (m_PlayOnAwake) { m_Playing = false; m_Paused = false; Play(); }
        }

        private void OnDisable()
        {
            m_Playing = m_Emitting = m_Paused = false;
            Ages.Clear();
        }

        private void Update()
        {
            if (!m_Playing || m_Paused) return;
            float dt = Time.deltaTime;
            var ages = Ages;
            for (int i = ages.Count - 1; i >= 0; i--)
            {
                ages[i] += dt;
                if (ages[i] >= m_StartLifetime) ages.RemoveAt(i);
            }
            if (m_Emitting)
            {
                float emitTime = dt;
                m_Time += dt;
                if (m_Time >= m_Duration)
                {
                    if (m_Loop && m_Duration > 0f) m_Time %= m_Duration;
                    else { emitTime -= m_Time - m_Duration; m_Time = m_Duration; m_Emitting = false; }
                }
                if (m_EmissionEnabled)
                {
                    m_EmitDebt += m_RateOverTime * Mathf.Max(0f, emitTime);
                    int n = (int)m_EmitDebt;
                    m_EmitDebt -= n;
                    Emit(n);
                }
            }
            if (!m_Emitting && ages.Count == 0) m_Playing = false;
        }
    }
}
