using CyleBex.Utility;
using UnityEngine;

namespace CyleBex.Animations {
    /// <summary>
    /// Oscillates local X and Y scale between MinScale and MaxScale. Z is kept as it is.
    /// </summary>
    public class SquashStretchAnimation : ScriptedAnimation {
        /// <summary>
        /// The animation mode to use for the animator.
        /// </summary>
        [Tooltip("The animation mode for the animator")]
        public AnimationMode Mode;

        /// <summary>
        /// Per-axis phase in radians, advanced by Speed times PlaybackSpeed each second.
        /// </summary>
        private Vector2 t;

        /// <summary>
        /// The speed of the animation on each axis.
        /// </summary>
        [Tooltip("Speed of the animation on each axis")]
        public Vector2 Speed = new Vector2(10, 10);

        /// <summary>
        /// The maximum size of the x and y axes from the starting position.
        /// </summary>
        [Tooltip("The maximum local scale of the transform")]
        public Vector2 MaxScale = new Vector2(1.2f, 1.1f);

        /// <summary>
        /// The minimum size of the x and y axes from the starting position.
        /// </summary>
        [Tooltip("The minimum local scale of the transform")]
        public Vector2 MinScale = new Vector2(0.8f, 0.9f);

        protected override void StartAnimation() {
            // Restarting resets the phase. In Union mode both axes return to the midpoint of their
            // range.
            t = Vector2.zero;
        }

        private Vector2 GetInterpolants() {
            Vector2 interp = Vector2.zero;
            switch (Mode) {
            case AnimationMode.Union:
                interp.x = Mathf.Sin(t.x);
                interp.y = Mathf.Sin(t.y);
                break;
            case AnimationMode.Opposite:
                interp.x = Mathf.Sin(t.x);
                // Cosine is a quarter turn ahead, so Y is at MaxScale while X sits at its
                // midpoint, instead of both peaking together.
                interp.y = Mathf.Cos(t.y);
                break;
            }

            interp += Vector2.one;
            // Maps sine from [-1,1] to [0,1], e.g. a sine of 0 gives 0.5, halfway between MinScale
            // and MaxScale.
            return (interp / 2);
        }

        protected override void UpdateAnimation() {
            t += (Speed * Time.deltaTime * PlaybackSpeed);

            Vector2 interp = GetInterpolants();
            transform.localScale = new Vector3(
                Mathf.Lerp(MinScale.x, MaxScale.x, interp.x),
                Mathf.Lerp(MinScale.y, MaxScale.y, interp.y),
                transform.localScale.z
                );
        }

        public enum AnimationMode {
            Union, Opposite
        }
    }
}
