// Stand-in for UnityEngine.Video (Unity engine): VideoPlayer and VideoClip. Plays a clip's timeline in real time
// (unscaled) with no pictures, raising frameReady.
namespace UnityEngine.Video
{
    public enum VideoRenderMode { RenderTexture = 2, APIOnly = 4 }

    public sealed class VideoClip : Object
    {
        /// <summary>Host: a clip of that length in seconds, frame rate and size.</summary>
        public VideoClip(string name, double length, double frameRate = 30.0, uint width = 256, uint height = 256)
        {
            this.name = name;
            this.length = length;
            this.frameRate = frameRate;
            this.width = width;
            this.height = height;
        }

        public double length { get; private set; }
        public double frameRate { get; private set; }
        public uint width { get; private set; }
        public uint height { get; private set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);

        public event FrameReadyEventHandler frameReady;

        [SerializeField] private VideoClip m_Clip;
        [SerializeField] private RenderTexture m_TargetTexture;
        [SerializeField] private VideoRenderMode m_RenderMode = VideoRenderMode.RenderTexture;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private bool m_Looping;
        [SerializeField] private bool m_SendFrameReadyEvents;
        /// <summary>
        /// Unity exposes this as playbackSpeed, but this stub has no property for it, so it keeps
        /// its serialized value.
        /// </summary>
        [SerializeField] private float m_PlaybackSpeed = 1f;

        [System.NonSerialized] private bool m_Prepared;
        [System.NonSerialized] private bool m_Preparing;
        [System.NonSerialized] private bool m_Playing;
        [System.NonSerialized] private bool m_Paused;
        [System.NonSerialized] private double m_Time;
        [System.NonSerialized] private Texture m_Texture;

        public VideoClip clip
        {
            get { return m_Clip; }
            set { if (m_Clip != value) { Stop(); m_Clip = value; } }
        }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }
        public VideoRenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool isLooping { get { return m_Looping; } set { m_Looping = value; } }
        public bool sendFrameReadyEvents { get { return m_SendFrameReadyEvents; } set { m_SendFrameReadyEvents = value; } }

        public long frame { get { return m_Clip != null ? (long)(m_Time * m_Clip.frameRate) : -1; } }

        /// <summary>The picture: the target texture, or (API only) a texture of the clip's size.</summary>
        public Texture texture
        {
            get
            {
                if (m_Clip == null || !m_Prepared) return null;
                if (m_RenderMode == VideoRenderMode.RenderTexture && m_TargetTexture != null) return m_TargetTexture;
                if (m_Texture == null) m_Texture = new RenderTexture((int)m_Clip.width, (int)m_Clip.height, 0) { name = m_Clip.name };
                return m_Texture;
            }
        }

        /// <summary>Preparation completes on the next frame while enabled.</summary>
        public void Prepare()
        {
            if (m_Clip == null || m_Prepared) return;
            // Unlike Unity's VideoPlayer, this stub raises no prepareCompleted event when
            // preparation finishes.
            m_Preparing = true;
        }

        public void Play()
        {
            if (m_Clip == null) return;
            if (!m_Prepared) CompletePrepare();
            m_Playing = true;
            m_Paused = false;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Prepared = false;
            m_Preparing = false;
            m_Time = 0.0;
        }

        private void CompletePrepare()
        {
            m_Preparing = false;
            m_Prepared = true;
        }

        private void OnEnable()
        {
            if (m_PlayOnAwake && m_Clip != null) Play();
        }

        private void OnDisable()
        {
            m_Playing = false;
            m_Paused = false;
        }

        private void Update()
        {
            if (m_Preparing && !m_Prepared) CompletePrepare();
            if (!m_Playing || m_Paused || m_Clip == null) return;
            m_Time += Time.unscaledDeltaTime * m_PlaybackSpeed;
            // Reaching the end raises no loopPointReached event here, unlike Unity's VideoPlayer.
            if (m_Time >= m_Clip.length)
            {
                if (m_Looping && m_Clip.length > 0) m_Time %= m_Clip.length;
                else { m_Time = m_Clip.length; m_Playing = false; }
            }
            // This fires on every Update while playing, so the same frame index can repeat,
            // whereas Unity raises frameReady once for each new frame.
            if (m_SendFrameReadyEvents && frameReady != null) frameReady(this, frame);
        }
    }
}
