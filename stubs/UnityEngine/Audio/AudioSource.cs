// Stand-in for UnityEngine (Unity engine): AudioSource. Plays silently: a clip runs for its length divided by |pitch| in
// real time (unscaled), looping or ending; one-shots run alongside. Nothing is heard.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private AudioMixerGroup m_OutputAudioMixerGroup;

        [System.NonSerialized] private bool m_Playing;
        [System.NonSerialized] private bool m_Paused;
        [System.NonSerialized] private float m_Delay;
        [System.NonSerialized] private float m_Time;
        [System.NonSerialized] private List<float> m_OneShots = new List<float>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public AudioMixerGroup outputAudioMixerGroup { get { return m_OutputAudioMixerGroup; } set { m_OutputAudioMixerGroup = value; } }

        /// <summary>True while the clip (or a delay before it) or a one-shot is running and not paused.</summary>
        public bool isPlaying { get { return !m_Paused && (m_Playing || OneShots.Count > 0); } }

        private List<float> OneShots { get { if (m_OneShots == null) m_OneShots = new List<float>(); return m_OneShots; } }

        public void Play() { PlayDelayed(0f); }

        /// <summary>Plays after a delay given in samples at 44.1 kHz.</summary>
        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }

        public void PlayDelayed(float delay)
        {
            // Nothing starts and nothing is logged when there is no clip or the source is
            // inactive, unlike Unity, which logs a warning when asked to play a disabled audio
            // source.
            if (m_Clip == null || !isActiveAndEnabled) return;
            m_Playing = true;
            m_Paused = false;
            m_Delay = Mathf.Max(0f, delay);
            m_Time = 0f;
        }

        public void Pause() { m_Paused = true; }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            m_Delay = 0f;
            OneShots.Clear();
        }

        private void OnEnable()
        {
            if (m_PlayOnAwake && m_Clip != null) Play();
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Update()
        {
            if (m_Paused) return;
            float dt = Time.unscaledDeltaTime;
            float speed = Mathf.Abs(m_Pitch);
            var shots = OneShots;
            for (int i = shots.Count - 1; i >= 0; i--)
            {
                shots[i] -= dt * speed;
                if (shots[i] <= 0f) shots.RemoveAt(i);
            }
            if (!m_Playing) return;
            if (m_Delay > 0f)
            {
                m_Delay -= dt;
                if (m_Delay > 0f) return;
                dt = -m_Delay;
                m_Delay = 0f;
            }
            if (m_Clip == null) { m_Playing = false; return; }
            float length = m_Clip.length;
            m_Time += dt * speed;
            if (m_Time < length) return;
            if (m_Loop && length > 0f) m_Time %= length;
            else { m_Playing = false; m_Time = 0f; }
        }
    }
}
