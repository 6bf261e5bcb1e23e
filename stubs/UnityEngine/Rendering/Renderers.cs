// Stand-in for UnityEngine (Unity engine): Mesh, MeshFilter, Renderer, MeshRenderer, SpriteRenderer and LineRenderer.
// They keep their data and materials; nothing is drawn.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
}

namespace UnityEngine
{
    using UnityEngine.Rendering;

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Bounds m_Bounds;

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; RecalculateBounds(); } }
        public Vector3[] normals { get; set; }
        public Vector4[] tangents { get; set; }
        public Vector2[] uv { get; set; }
        public Color32[] colors32 { get; set; }
        public int[] triangles { get; set; }
        public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
        public int vertexCount { get { return m_Vertices.Length; } }

        public void MarkDynamic() { }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            for (int i = 1; i < m_Vertices.Length; i++) b.Encapsulate(m_Vertices[i]);
            m_Bounds = b;
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            normals = null; tangents = null; uv = null; colors32 = null; triangles = new int[0];
            m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;
        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private string m_SortingLayerName = "Default";
        [SerializeField] private ShadowCastingMode m_ShadowCastingMode = ShadowCastingMode.On;
        [SerializeField] private bool m_ReceiveShadows = true;
        [SerializeField] private LightProbeUsage m_LightProbeUsage = LightProbeUsage.BlendProbes;
        [System.NonSerialized] private bool[] m_Instanced = new bool[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
        public ShadowCastingMode shadowCastingMode { get { return m_ShadowCastingMode; } set { m_ShadowCastingMode = value; } }
        public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
        public LightProbeUsage lightProbeUsage { get { return m_LightProbeUsage; } set { m_LightProbeUsage = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetMaterial(0, value, false); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = new bool[m_Materials.Length]; }
        }

        /// <summary>The renderer's own copy of its first material, made on first use as in Unity.</summary>
        public Material material
        {
            get { return m_Materials.Length > 0 ? Instance(0) : null; }
            set { SetMaterial(0, value, true); }
        }

        public Material[] materials
        {
            get { for (int i = 0; i < m_Materials.Length; i++) Instance(i); return (Material[])m_Materials.Clone(); }
            set { sharedMaterials = value; for (int i = 0; i < m_Instanced.Length; i++) m_Instanced[i] = true; }
        }

        /// <summary>World bounds: a point at the transform's position (sized by subclasses that know their shape).</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        private Material Instance(int i)
        {
            if (m_Instanced == null || m_Instanced.Length != m_Materials.Length) m_Instanced = new bool[m_Materials.Length];
            if (!m_Instanced[i] && m_Materials[i] != null)
            {
                var copy = new Material(m_Materials[i]);
                copy.name = m_Materials[i].name + " (Instance)";
                m_Materials[i] = copy;
            }
            m_Instanced[i] = true;
            return m_Materials[i];
        }

        private void SetMaterial(int i, Material m, bool owned)
        {
            if (m_Materials.Length == 0) { m_Materials = new Material[1]; }
            if (m_Instanced == null || m_Instanced.Length != m_Materials.Length) m_Instanced = new bool[m_Materials.Length];
            m_Materials[i] = m;
            m_Instanced[i] = owned;
        }
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                var f = GetComponent<MeshFilter>();
                if (f == null || f.sharedMesh == null) return base.bounds;
                Bounds local = f.sharedMesh.bounds;
                Vector3 mn = local.min, mx = local.max;
                var b = new Bounds(transform.TransformPoint(mn), Vector3.zero);
                b.Encapsulate(transform.TransformPoint(new Vector3(mx.x, mn.y, mn.z)));
                b.Encapsulate(transform.TransformPoint(new Vector3(mn.x, mx.y, mn.z)));
                b.Encapsulate(transform.TransformPoint(new Vector3(mx.x, mx.y, mx.z)));
                return b;
            }
        }
    }

    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_FlipX;
        [SerializeField] private bool m_FlipY;
        [SerializeField] private SpriteDrawMode m_DrawMode = SpriteDrawMode.Simple;
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public bool flipX { get { return m_FlipX; } set { m_FlipX = value; } }
        public bool flipY { get { return m_FlipY; } set { m_FlipY = value; } }
        public SpriteDrawMode drawMode { get { return m_DrawMode; } set { m_DrawMode = value; } }
        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        public override Bounds bounds
        {
            get
            {
                if (m_Sprite == null) return base.bounds;
                Bounds local = m_Sprite.bounds;
                if (m_DrawMode != SpriteDrawMode.Simple) local = new Bounds(Vector3.zero, m_Size);
                Vector3 mn = local.min, mx = local.max;
                var b = new Bounds(transform.TransformPoint(mn), Vector3.zero);
                b.Encapsulate(transform.TransformPoint(new Vector3(mx.x, mn.y, 0f)));
                b.Encapsulate(transform.TransformPoint(new Vector3(mn.x, mx.y, 0f)));
                b.Encapsulate(transform.TransformPoint(new Vector3(mx.x, mx.y, 0f)));
                return b;
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] m_Positions = new Vector3[0];
        [SerializeField] private bool m_UseWorldSpace = true;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_StartWidth = 1f;
        [SerializeField] private float m_EndWidth = 1f;
        [SerializeField] private float m_WidthMultiplier = 1f;
        [SerializeField] private Color m_StartColor = Color.white;
        [SerializeField] private Color m_EndColor = Color.white;

        /// <summary>Resizing keeps the existing points; new ones start at zero.</summary>
        public int positionCount
        {
            get { return m_Positions.Length; }
            set { var p = new Vector3[Mathf.Max(0, value)]; System.Array.Copy(m_Positions, p, Mathf.Min(p.Length, m_Positions.Length)); m_Positions = p; }
        }
        public bool useWorldSpace { get { return m_UseWorldSpace; } set { m_UseWorldSpace = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float startWidth { get { return m_StartWidth; } set { m_StartWidth = value; } }
        public float endWidth { get { return m_EndWidth; } set { m_EndWidth = value; } }
        public float widthMultiplier { get { return m_WidthMultiplier; } set { m_WidthMultiplier = value; } }
        public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
        public Color endColor { get { return m_EndColor; } set { m_EndColor = value; } }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
        public void SetPositions(Vector3[] positions) { positionCount = positions.Length; System.Array.Copy(positions, m_Positions, positions.Length); }
        public int GetPositions(Vector3[] positions)
        {
            int n = Mathf.Min(positions.Length, m_Positions.Length);
            System.Array.Copy(m_Positions, positions, n);
            return n;
        }
    }
}
