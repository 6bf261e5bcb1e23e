/*
 * Gives a building its own copies of the materials that use the tiling sprite atlas unlit shader,
 * so a pulsing scale and flash can be animated on it alone. Initialize builds, for each renderer,
 * its shared materials, their copies and the copies' indices, then hides the target zone.
 * ActivateTarget shows the zone and swaps renderers to the copies. Animate, called repeatedly,
 * advances a phase and writes scale and flash into the copies. DeactivateTarget hides the zone,
 * clears the flash and the phase, and restores the shared materials. Initialize must run first,
 * since material sets start out null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages materials and shader animations.
/// </summary>
[Serializable]
public struct Building
{
	#region Instance Members (Constructor)

	public Building(Transform building, Transform targetZone)
	{
		// Init
		this.Transform = building;
		this.TargetZone = targetZone;

		this.materialSets = null;
		this.t = 0;
	}

	#endregion

	#region Instance Members (Public)

	public Transform Transform;
	public Transform TargetZone;

	#endregion

	#region Instance Members (Methods)

	public void Initialize()
	{
		// Create instanced materials for shader animation
		MeshRenderer[] renderers = Transform.gameObject.GetComponentsInChildren<MeshRenderer>();

		this.materialSets = new MaterialSet[renderers.Length];

		for (int i = 0; i < this.materialSets.Length; i++)
		{
			MeshRenderer renderer = renderers[i];
			Material[] sharedMaterials = renderer.sharedMaterials;
			Material[] instantiatedMaterials = new Material[sharedMaterials.Length];
			
			int materialCount = 0;

			for (int j = 0; j < sharedMaterials.Length; j++)
			{
				// Only materials using this shader are copied and given the building's position;
				// any other entry keeps its shared reference, so the copy array can replace the
				// renderer's array whole.
				if (sharedMaterials[j].shader == Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Shader)
				{
					instantiatedMaterials[j] = new Material(sharedMaterials[j]);

					instantiatedMaterials[j].SetVector(
						Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Properties.BuildingLocation,
						this.Transform.position);

					materialCount += 1;
				}
				else
				{
					instantiatedMaterials[j] = sharedMaterials[j];
				}
			}

			// Second pass records where the copies sit, e.g. [unlit, other, unlit] gives indices
			// [0, 2]; the setters write only to those slots.
			int[] animatableMaterials = new int[materialCount];
			int k = 0;

			for (int j = 0; j < instantiatedMaterials.Length; j++)
			{
				if (instantiatedMaterials[j].shader == Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Shader)
				{
					animatableMaterials[k] = j;
					k += 1;
				}
			}

			this.materialSets[i] = new MaterialSet(renderer, sharedMaterials, instantiatedMaterials,
				animatableMaterials);

			// A renderer with no matching material is still kept, with an empty index list, so the
			// setters skip it.
			if (materialCount == 0)
			{
				Debug.LogWarningFormat(renderer, "[Building](Initialize) Instantiated 0 materials for renderer on {0}.",
					renderer.gameObject.name);
			}
		}

		if (this.materialSets.Length == 0)
		{
			Debug.LogWarning("[Building] No MeshRenderers attached to this building!", this.Transform);
		}

		// Disable target zone
		this.TargetZone.gameObject.SetActive(false);
	}

	public void Animate(Vector3 maxScaleOffset, float maxFlashAmount, float speed)
	{
		// ValueType.Equals compares every field, so only a Building whose fields all hold default
		// values returns here.
		if (this == default(Building))
			return;

		// Phase wraps into [0,1), with speed in cycles per second: speed 0.5 gives one cycle every
		// 2 s. The cosine then maps phase 0, 0.25, 0.5 to 0, 0.5, 1 and back. As Building is a
		// struct, the phase persists only when called on the stored instance.
		this.t = (this.t + (Time.deltaTime * speed)) % 1.0f;

		// Blinking animation, looping back on itself
		float animationT = (1.0f - Mathf.Cos(this.t * Mathf.PI * 2.0f)) / 2.0f;
		
		// Shader animation
		if (maxScaleOffset != Vector3.zero)
			this.SetShaderScale(maxScaleOffset * animationT);

		// A zero or negative maximum leaves the last flash value in place.
		if (maxFlashAmount > 0.0f)
			this.SetFlashAmount(maxFlashAmount * animationT);
	}

	/// <summary>
	/// Writes only to the copies, so the effect shows only while ActivateTarget has them assigned.
	/// </summary>
	private void SetFlashAmount(float a)
	{
		for (int i = 0; i < this.materialSets.Length; i++)
		{
			MaterialSet materialSet = this.materialSets[i];

			for (int j = 0; j < materialSet.AnimatableMaterials.Length; j++)
			{
				int materialIndex = materialSet.AnimatableMaterials[j];

				materialSet.InstantiatedMaterials[materialIndex].SetFloat(
					Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Properties.FlashAmount, a);
			}
		}
	}

	private void SetShaderScale(Vector3 scale)
	{
		for (int i = 0; i < this.materialSets.Length; i++)
		{
			MaterialSet materialSet = this.materialSets[i];

			for (int j = 0; j < materialSet.AnimatableMaterials.Length; j++)
			{
				Material mat = materialSet.InstantiatedMaterials[materialSet.AnimatableMaterials[j]];

				mat.SetFloat(Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Properties.BuildingScaleX, scale.x);
				mat.SetFloat(Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Properties.BuildingScaleY, scale.y);
				mat.SetFloat(Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Properties.BuildingScaleZ, scale.z);
			}
		}
	}

	/// <summary>
	/// Swaps whole arrays, reusing the stored copies, so switching back and forth creates no new
	/// materials.
	/// </summary>
	private void SetMaterialType(MaterialType t)
	{
		for (int i = 0; i < this.materialSets.Length; i++)
		{
			MaterialSet materialSet = this.materialSets[i];

			switch (t)
			{
				case Building.MaterialType.Shared:
					materialSet.Renderer.sharedMaterials = materialSet.SharedMaterials;
					break;

				case Building.MaterialType.Instantiated:
					materialSet.Renderer.sharedMaterials = materialSet.InstantiatedMaterials;
					break;
			}
		}
	}

	/// <summary>
	/// Scale properties keep the last values Animate wrote.
	/// </summary>
	private void ResetAnimation()
	{
		this.SetFlashAmount(0.0f);
		this.t = 0.0f;
	}

	/// <summary>
	/// Activate the collision zone and switch renderers to the instanced materials.
	/// </summary>
	public void ActivateTarget()
	{
		this.TargetZone.gameObject.SetActive(true);

		// Use instanced materials so the shader animation is visible
		this.SetMaterialType(MaterialType.Instantiated);
	}

	/// <summary>
	/// Reset data and remove the collision zone
	/// </summary>
	public void DeactivateTarget()
	{
		if (this == default(Building))
			return;
		
		this.TargetZone.gameObject.SetActive(false);
		this.ResetAnimation();

		// Reset to shared materials
		this.SetMaterialType(MaterialType.Shared);
	}

	public override bool Equals(object obj)
	{
		return base.Equals(obj);
	}

	/// <summary>
	/// Only the two transforms feed the hash, mixed by multiply-and-add.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = -1253203727;
		hash = hash * -1521134295 + EqualityComparer<Transform>.Default.GetHashCode(Transform);
		hash = hash * -1521134295 + EqualityComparer<Transform>.Default.GetHashCode(TargetZone);
		return hash;
	}

	/// <summary>
	/// Both operators defer to Equals, so they compare all fields, including materialSets and t.
	/// </summary>
	public static bool operator ==(Building a, Building b)
	{
		return a.Equals(b);
	}

	public static bool operator !=(Building a, Building b)
	{
		return !a.Equals(b);
	}

	/// <summary>
	/// Keeps one renderer's original array and a same-length, same-order array of copies;
	/// AnimatableMaterials indexes the copies.
	/// </summary>
	private struct MaterialSet
	{
		public MaterialSet(MeshRenderer renderer, Material[] sharedMaterials, Material[] instantatedMaterials,
							int[] animatableMaterials)
		{
			this.Renderer = renderer;
			this.SharedMaterials = sharedMaterials;
			this.InstantiatedMaterials = instantatedMaterials;
			this.AnimatableMaterials = animatableMaterials;
		}

		public MeshRenderer Renderer { get; private set; }
		public Material[] SharedMaterials { get; private set; }
		public Material[] InstantiatedMaterials { get; private set; }
		public int[] AnimatableMaterials { get; private set; }
	}

	private enum MaterialType
	{
		Shared,
		Instantiated,
	}

	#endregion

	#region Instance Members (Variables)

	/// <summary>
	/// Null until Initialize; t is the animation phase in [0,1).
	/// </summary>
	private MaterialSet[] materialSets;
	private float t;

	#endregion
}
