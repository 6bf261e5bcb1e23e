using System;
using UnityEngine;

namespace CyleBex.Animations {
    /// <summary>
    /// An animation that simply moves the UV coordinates of an object,
    /// usually to scroll across an image (eg. water)
    /// </summary>
    public abstract class UVAnimation : ScriptedAnimation {
        /// <summary>
        /// Whether or not to animate with tilng of U and V coordinates (in terms of image length).
        /// 
        /// Eg: image has U tiling of 2, and UVOffsetSpeed is (1, 0), then offset in x will be 2
        /// and the animation will take twice as long.
        /// </summary>
        [Tooltip("Whether to animate relative to material tiling")]
        public Boolean ScaleWithTiling;

        /// <summary>
        /// The offset of the material's main texture.
        /// </summary>
        protected Vector2 uvOffset {
            get {
                // Without a material, the offset reads as zero and writes are dropped.
                return material ? material.mainTextureOffset : Vector2.zero;
            }
            set {
                if (material) {
                    material.mainTextureOffset = value;
                }                
            }
        }

        /// <summary>
        /// The scale of the material's main texture.
        /// </summary>
        protected Vector2 uvTiling {
            get {
                return material ? material.mainTextureScale : Vector2.zero;
            }
        }

        /// <summary>
        /// Multiplies each axis by the texture tiling, e.g. speed (1,0) with tiling (2,1) becomes
        /// (2,0). Without a material the tiling reads as zero, so the result is zero.
        /// </summary>
        protected Vector2 ScaleToUVTiling(Vector2 v) {
            if (ScaleWithTiling) 
                return new Vector2(v.x * uvTiling.x, v.y * uvTiling.y);
            return v;
        }

        protected abstract Material material { get; set; }
    }
}
