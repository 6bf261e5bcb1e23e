using CyleBex.Utility;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// This version has been greatly modified from the original Unity version. Check with original to see what changed.
/// Uses no normals - any result should use unlit shaders
/// </summary>
public class Skidmarks : MonoBehaviour
{
	private struct MarkSection
	{
		public Vector3 Pos;
		public Vector3 Normal;
		public Vector4 Tangent;
		public Vector3 CrossDir;

		private Vector3 posL;
		private Vector3 posR;

		private float width;

		public int LastIndex;
		public int NextIndex;

		public Timer Lifetime;

		public bool Alive;

		public float Width
		{
			get { return width; }
			set
			{
				width = value;
				// Edge points are computed from Pos and CrossDir, so both must be set before
				// Width.
				posL = Pos + CrossDir * width * 0.5f;
				posR = Pos - CrossDir * width * 0.5f;
			}
		}

		public Vector3 Posl { get { return posL; } }

		public Vector3 Posr { get { return posR; } }
	}

	[SerializeField]
	private Material skidmarksMaterial;

	/// <summary>
	/// How long sections are "alive" for
	/// </summary>
	[Tooltip("How long sections are \"alive\" for")]
	public float SectionLifetime = 3f;

	/// <summary>
	/// The point in a section's remaining lifetime when it begin to shrink
	/// </summary>
	[Tooltip("The point in a section's remaining lifetime when it begin to shrink")]
	public float SectionShrinkTime = 1f;

	/// <summary>
	/// Ring buffer of sections, each owning 4 vertices and 6 indices: 512 sections means 2048
	/// vertices and 3072 indices.
	/// </summary>
	private const int MAX_MARKS = 512;
	private const float MARK_WIDTH = 0.25f;
	private const float GROUND_OFFSET = -0.07f;

	private const float MIN_DISTANCE = 0.23f;
	/// <summary>
	/// Must equal MIN_DISTANCE squared: 0.23 * 0.23 = 0.0529.
	/// </summary>
	private const float MIN_SQR_DISTANCE = 0.0529f;

	private int markStackHead;
	private int markStackSize;

	private MarkSection[] skidmarks;

	#region Mesh

	private Mesh marksMesh;

	private MeshRenderer mr;
	private MeshFilter mf;

	private Vector3[] vertices;
	private Vector3[] normals;
	private Vector4[] tangents;
	private Color32[] colors;
	private Vector2[] uvs;
	private int[] triangles;
	private bool meshUpdated;
	private bool meshVertsUpdated;
	private bool haveSetBounds;

	#endregion

	protected void Start()
	{
		skidmarks = new MarkSection[MAX_MARKS];

		for (var i = 0; i < MAX_MARKS; i++)
		{
			// -1 means no link in that direction.
			skidmarks[i].LastIndex = -1;
			skidmarks[i].NextIndex = -1;
		}

		mf = GetComponent<MeshFilter>();
		mr = GetComponent<MeshRenderer>();

		if (mr == null)
		{
			mr = gameObject.AddComponent<MeshRenderer>();
		}

		marksMesh = new Mesh();
		// Hints to Unity that this mesh is rewritten often.
		marksMesh.MarkDynamic();

		if (mf == null)
		{
			mf = gameObject.AddComponent<MeshFilter>();
		}

		mf.sharedMesh = marksMesh;

		vertices = new Vector3[MAX_MARKS * 4];
		normals = new Vector3[MAX_MARKS * 4];
		tangents = new Vector4[MAX_MARKS * 4];
		triangles = new int[MAX_MARKS * 6];
		colors = new Color32[MAX_MARKS * 4];
		uvs = new Vector2[MAX_MARKS * 4];

		// Mesh UVs never change, so we bake them in once for every single possible skidmark (MAX_MARKS)
		// to avoid doing calculations over and over again every frame
		for (var i = 0; i < MAX_MARKS; i++)
		{
			uvs[i * 4] = new Vector2(0f, 0f);
			uvs[i * 4 + 1] = new Vector2(1f, 0f);
			uvs[i * 4 + 2] = new Vector2(0f, 1f);
			uvs[i * 4 + 3] = new Vector2(1f, 1f);
		}

		// Similarly, these mark end colors don't change after initialize
		for (var i = 0; i < MAX_MARKS * 4; i++)
		{
			colors[i] = new Color32(0, 0, 0, 255);
		}

		// Uploads zeroed vertices and triangles, so every quad is degenerate until a section fills
		// it.
		InitMesh();

		mr.shadowCastingMode = ShadowCastingMode.Off;
		mr.receiveShadows = false;
		mr.material = skidmarksMaterial;
		mr.lightProbeUsage = LightProbeUsage.Off;
	}

	private void InitMesh()
	{
		marksMesh.vertices = vertices;
		marksMesh.normals = normals;
		marksMesh.tangents = tangents;
		marksMesh.triangles = triangles;
		marksMesh.colors32 = colors;
		marksMesh.uv = uvs;
	}

	protected void LateUpdate()
	{
		UpdateMarkLifetime();

		if (!meshUpdated && !meshVertsUpdated)
		{
			return;
		}

		// When only widths shrank, only vertices are re-sent. Normals, tangents and triangles are
		// re-sent only after a new section was added.
		if (!meshUpdated && meshVertsUpdated)
		{
			meshVertsUpdated = false;
			marksMesh.vertices = vertices;
			return;
		}

		meshUpdated = false;

		marksMesh.vertices = vertices;
		marksMesh.normals = normals;
		marksMesh.tangents = tangents;
		marksMesh.triangles = triangles;

		// It's impossible for skidmarks to realistically fall outside this bounds - also cuts down frustum culling calls
		if (!haveSetBounds)
		{
			// A box centred at the origin reaching 5000 units each way.
			marksMesh.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(10000, 10000, 10000));
			haveSetBounds = true;
		}

		mf.sharedMesh = marksMesh;
	}

	/// <summary>
	/// How skidmarks lifecycle works:
	/// 1. When a new thing enters into stack, it is alive for a specified amount of time
	/// 2. Each frame, the skidmark becomes separated from its parent on the exposed end
	/// 3. The exposed vertex is then resized (not actually shrunk) to its parent
	/// 4. The parent vert becomes exposed and has resizing logic applied to it, and its parent becomes exposed, etc.
	/// 5. One "chain" is shrunk each frame, and all chains that are alive are checked this way
	/// 6. When a chain has finished it's shrinking, the chain is considered dead forever
	/// </summary>
	/// <param name="pos">Pos.</param>
	/// <param name="normal">Normal.</param>
	/// <param name="intensity">Intensity.</param>
	/// <param name="lastIndex">Last index.</param>
	public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		// Intensity above 1 is clamped. Negative intensity adds nothing and returns -1.
		if (intensity > 1)
		{
			intensity = 1.0f;
		}
		else if (intensity < 0)
		{
			return -1;
		}

		// If we haven't moved far enough, don't add to chain
		if (lastIndex >= 0)
		{
			var diff = pos - skidmarks[lastIndex].Pos;
			var diffSqrMag = diff.sqrMagnitude;

			// A point too close to the previous section returns its index, so the caller keeps
			// chaining from it.
			if (diffSqrMag < MIN_SQR_DISTANCE)
			{
				return lastIndex;
			}
		}

		// If the index at the head is occupied, that chain's new significant vertex is ready-to-go's parent. So, recalculate it
		if (skidmarks[markStackHead].NextIndex != -1)
		{
			// The head slot is about to be reused. The section that followed it is pointed at
			// itself, so its quad is rebuilt from its own edges with zero length and it no longer
			// reaches back into the overwritten slot.
			var nextVert = skidmarks[markStackHead].NextIndex;
			skidmarks[nextVert].LastIndex = nextVert;
			UpdateSkidmarksMesh(nextVert);
		}

		// Set new vertex details
		skidmarks[markStackHead].Pos = pos + normal * GROUND_OFFSET;
		skidmarks[markStackHead].Normal = normal;
		skidmarks[markStackHead].LastIndex = lastIndex;

		// The new vertex isn't exposed, so no next vertex
		skidmarks[markStackHead].NextIndex = -1;
		skidmarks[markStackHead].Lifetime = Timer.Start(SectionLifetime);
		skidmarks[markStackHead].Alive = true;

		// If there is a next vertex, recalculate its details
		if (lastIndex != -1)
		{
			var diff = skidmarks[markStackHead].Pos - skidmarks[lastIndex].Pos;
			// Crossing travel direction with the normal gives the sideways direction used for the
			// mark's width.
			var direction = Vector3.Cross(diff, normal).normalized;

			// Calculate new vertex directional details
			skidmarks[markStackHead].CrossDir = direction;
			skidmarks[markStackHead].Width = MARK_WIDTH;
			skidmarks[markStackHead].Tangent = new Vector4(direction.x, direction.y, direction.z, 1f);

			// Recalculate last vertex details
			skidmarks[lastIndex].NextIndex = markStackHead;

			// A chain start has no direction of its own, so it borrows the new section's direction
			// to get edge points.
			if (skidmarks[lastIndex].LastIndex == -1)
			{
				skidmarks[lastIndex].Tangent = skidmarks[markStackHead].Tangent;
				skidmarks[lastIndex].CrossDir = direction;
				skidmarks[lastIndex].Width = MARK_WIDTH;
			}
		}

		// Builds the quad from lastIndex to the new section. A section with no parent adds no
		// geometry.
		UpdateSkidmarksMesh();
		var retVal = markStackHead;
		// Wraps after MAX_MARKS, so the oldest slot is overwritten next.
		markStackHead = (markStackHead + 1) % MAX_MARKS;

		if (markStackSize < MAX_MARKS)
		{
			markStackSize++;
		}

		return retVal;
	}

	/// <summary>
	/// Calls the above at the current new section
	/// </summary>
	private void UpdateSkidmarksMesh()
	{
		UpdateSkidmarksMesh(markStackHead);
	}

	/// <summary>
	/// Massive data-dumb
	/// </summary>
	/// <param name="index">Index.</param>
	private void UpdateSkidmarksMesh(int index)
	{
		// MarkSection is a struct, so these are copies and writing to them would not change the
		// array.
		var mark = skidmarks[index];
		var lastMark = mark.LastIndex;

		if (lastMark == -1)
		{
			// A chain start has no quad, so what an earlier use of this slot drew is collapsed.
			for (int v = index * 4; v < index * 4 + 4; v++) { vertices[v] = Vector3.zero; }
			meshVertsUpdated = true;
			return;
		}

		var lastSkidmark = skidmarks[lastMark];

		vertices[index * 4] = lastSkidmark.Posl;
		vertices[index * 4 + 1] = lastSkidmark.Posr;

		vertices[index * 4 + 2] = mark.Posl;
		vertices[index * 4 + 3] = mark.Posr;

		normals[index * 4] = lastSkidmark.Normal;
		normals[index * 4 + 1] = lastSkidmark.Normal;
		normals[index * 4 + 2] = mark.Normal;
		normals[index * 4 + 3] = mark.Normal;

		tangents[index * 4] = lastSkidmark.Tangent;
		tangents[index * 4 + 1] = lastSkidmark.Tangent;
		tangents[index * 4 + 2] = mark.Tangent;
		tangents[index * 4 + 3] = mark.Tangent;

		// Two triangles per quad: (0, 2, 1) and (2, 3, 1), relative to index * 4.
		triangles[index * 6] = index * 4;
		triangles[index * 6 + 2] = index * 4 + 1;
		triangles[index * 6 + 1] = index * 4 + 2;

		triangles[index * 6 + 3] = index * 4 + 2;
		triangles[index * 6 + 5] = index * 4 + 1;
		triangles[index * 6 + 4] = index * 4 + 3;

		meshUpdated = true;
	}

	private void UpdateSkidmarksMeshVertsOnly(int index)
	{
		var mark = skidmarks[index];
		var lastMark = mark.LastIndex;

		if (lastMark == -1)
		{
			return;
		}

		var lastSkidmark = skidmarks[lastMark];

		vertices[index * 4] = lastSkidmark.Posl;
		vertices[index * 4 + 1] = lastSkidmark.Posr;

		vertices[index * 4 + 2] = mark.Posl;
		vertices[index * 4 + 3] = mark.Posr;

		meshVertsUpdated = true;
	}

	private void UpdateMarkLifetime()
	{
		if (markStackSize == 0)
		{
			return;
		}

		for (var i = 0; i < skidmarks.Length; i++)
		{
			if (!skidmarks[i].Alive)
			{
				continue;
			}

			// Expired sections stop updating but are not unlinked here.
			if (skidmarks[i].Lifetime.Update())
			{
				markStackSize--;
				skidmarks[i].Alive = false;
			}
			else if (skidmarks[i].Lifetime.TimeLeft < SectionShrinkTime)
			{
				// Shrinking logic
				var scaleFactor = skidmarks[i].Lifetime.TimeLeft / SectionShrinkTime;
				skidmarks[i].Width = MARK_WIDTH * scaleFactor;
				// Only vertices change. The triangles stay as they are.
				UpdateSkidmarksMeshVertsOnly(i);
			}
		}
	}
}
