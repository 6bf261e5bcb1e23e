// Stand-in for UnityEngine (Unity engine): Camera. Orthographic projection maths only; renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Screen size in pixels used when the camera has no target texture.</summary>
        public static int DefaultPixelWidth = 1080, DefaultPixelHeight = 1920;

        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private RenderTexture m_TargetTexture;
        [SerializeField] private Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        [System.NonSerialized] private float m_Aspect = -1f;

        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

        public int pixelWidth { get { return m_TargetTexture != null ? m_TargetTexture.width : DefaultPixelWidth; } }
        public int pixelHeight { get { return m_TargetTexture != null ? m_TargetTexture.height : DefaultPixelHeight; } }

        /// <summary>Width over height: set explicitly, else from the target texture or screen size.</summary>
        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / Mathf.Max(1, pixelHeight); }
            set { m_Aspect = value; }
        }

        /// <summary>Viewport (0..1 over the view, z = distance along the view) of a world point, orthographic.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = m_OrthographicSize * 2f, w = h * aspect;
            return new Vector3(d.x / w + 0.5f, d.y / h + 0.5f, d.z);
        }
    }
}
