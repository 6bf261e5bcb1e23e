using UnityEngine;

namespace CyleBex.Animations {
    /// <summary>
    /// An animation that is able to scroll the contents of an object via 
    /// UV coordinates. Not to be confused with a UI animation.
    /// 
    /// This requires that a renderer (MeshRenderer) be present on the gameObject.
    /// </summary>
    [RequireComponent(typeof(MeshRenderer))]
    public abstract class UVMeshAnimation : UVAnimation {
        protected MeshRenderer meshRenderer;

        /// <summary>
        /// Returns or sets the material on the MeshRenderer, if applicable
        /// </summary>
        protected override Material material {
            get {
                // MeshRenderer.material creates a per-renderer instance on first access, so
                // scrolling affects only this object.
                return meshRenderer ? meshRenderer.material : null;
            }
            set {
                meshRenderer.material = value;
            }
        }

        public override void Initialize() {
            // Assigned before base.Initialize so that any setup there reads the material through a
            // valid renderer.
            meshRenderer = GetComponent<MeshRenderer>();

            base.Initialize();
        }
    }
}
