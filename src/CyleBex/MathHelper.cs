using UnityEngine;

namespace CyleBex
{
    public static class MathHelper
    {
        private const float TwoPi = Mathf.PI * 2f;

        /// <summary>
        /// The sum 1 + 2 + ... + k (the additive counterpart of a factorial): Fact(k - 1) is the
        /// number of unordered pairs among k items, e.g. Fact(3) = 6 pairs of 4 spawners. Zero for
        /// k of 0 or less.
        /// </summary>
        public static int Fact(int k)
        {
            if (k <= 0)
                return 0;
            return k * (k + 1) / 2;
        }

        /// <summary>
        /// Wraps an angle in radians into [0, 2π), e.g. -π/2 gives 3π/2 and 5π gives π.
        /// </summary>
        public static float LoopRad(float radians)
        {
            float looped = radians % TwoPi;
            if (looped < 0f)
                looped += TwoPi;
            // A tiny negative angle plus 2π can round up to 2π itself, which belongs at 0.
            if (looped >= TwoPi)
                looped = 0f;
            return looped;
        }
    }
}
