using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.Animations {
    /// <summary>
    /// An implementation of IdleUVMotionAnimation that simply sets the material to
    /// the material of whatever graphic this is placed on. If no graphic is placed
    /// on this gameObject, it is possible to set the material manually.
    /// </summary>
    [RequireComponent(typeof(Graphic))]
    public class IdleGraphicUVAnimation : IdleUVMotionAnimation
    {
        /// <summary>
        /// The UI Graphic that this object belongs to.
        /// </summary>
        private Graphic graphic;

        /// <summary>
        /// Returns or sets the graphics material, if applicable.
        /// </summary>
        protected override Material material {
            get {
                // Graphic.material is not instanced per graphic, so offsets written here reach
                // every graphic sharing that material.
                return graphic ? graphic.material : null;
            }

            set {
                if (graphic) {
                    graphic.material = value;
                }
            }
        }

        public override void Initialize()
        {
            // Must come before base.Initialize, which reads uvOffset through material to seed the
            // linear position.
            graphic = GetComponent<Graphic>();
            base.Initialize();
        }
    }
}
