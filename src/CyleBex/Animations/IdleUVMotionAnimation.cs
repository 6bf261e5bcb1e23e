using UnityEngine;

namespace CyleBex.Animations {
    /// <summary>
    /// An animation that continuously wobbles UV coordinate push, with or without
    /// linear motion.
    /// </summary>
    public abstract class IdleUVMotionAnimation : UVAnimation {
        // state values
        private Vector2 wobbleT;
        /// <summary>
        /// Scrolled offset without wobble. The wobble is added on top each frame, so it never
        /// accumulates into the scroll.
        /// </summary>
        private Vector2 linearPosition;

        /// <summary>
        /// Speed of linear motion for each UV axis
        /// </summary>
        [Tooltip("Speed of linear motion for each UV axis")]
        public Vector2 LinearMotionSpeed = new Vector2(1, 1);

        /// <summary>
        /// Amplitude of wobble (offset from linear) on each UV axis
        /// </summary>
        [Tooltip("Amplitude of wobble on each UV axis")]
        public Vector2 WobbleAmplitude = new Vector2(0, 0.5f);

        /// <summary>
        /// Speed of wobble on each UV axis
        /// </summary>
        [Tooltip("Speed of wobble on each UV axis")]
        public Vector2 WobbleSpeed = new Vector2(0, 1);

        public override void Initialize() {
            base.Initialize();
            // Seeded from the material's current offset, so scrolling continues from the authored
            // position.
            linearPosition = uvOffset;
        }

        /// <summary>
        /// Nothing is reset here, so replaying continues from the current phase and offset.
        /// </summary>
        protected override void StartAnimation() {
        }

        protected override void UpdateAnimation() {
            linearPosition += ScaleToUVTiling(LinearMotionSpeed) * Time.deltaTime * PlaybackSpeed;

            // Phase in radians. With WobbleAmplitude (0, 0.5) and WobbleSpeed (0, 1), V swings
            // ±0.5 around the scroll about every 6.28 seconds.
            wobbleT += (WobbleSpeed * Time.deltaTime * PlaybackSpeed);
            Vector2 wobble = ScaleToUVTiling(WobbleAmplitude) * new Vector2(
                                 Mathf.Sin(wobbleT.x), 
                                 Mathf.Sin(wobbleT.y)
                             );

            uvOffset = linearPosition + wobble;

            wobbleT.x = MathHelper.LoopRad(wobbleT.x);
            wobbleT.y = MathHelper.LoopRad(wobbleT.y);
        }
    }
}
