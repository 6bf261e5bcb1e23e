using UnityEngine;

namespace CyleBex.Animations {
    /// <summary>
    /// A UVMeshAnimation that merely scrolls the UV coordinates at a constant speed on each axis.
    /// </summary>
    public class UVConstantMeshAnimation : UVMeshAnimation {
        /// <summary>
        /// Speed of UV animation for each axis (X=U, Y=V)
        /// </summary>
        [Tooltip("Speed of UV animation for each axis (X=U, Y=V)")]
        public Vector2 Speed;

        protected override void StartAnimation() {
        }


        protected override void UpdateAnimation() {
            Vector2 uvOff = uvOffset + ScaleToUVTiling(Speed) * Time.deltaTime * PlaybackSpeed;

            // Keeps the offset within one texture repeat. C# % keeps the sign, so with a negative
            // speed -1.2 becomes -0.2.
            uvOff.x %= 1.0f;
            uvOff.y %= 1.0f;

            uvOffset = uvOff;
        }
    }
}
