namespace CyleBex.Utility
{
    public static class Easing
    {
        public static float QuadIn(float t)
        {
            return t * t;
        }

        public static float QuadOut(float t)
        {
            // The mirror of QuadIn: rises from 0 to 1, fast at first and slowing at the end.
            return 1 - QuadIn(1 - t);
        }

        public static float QuadInOut(float t)
        {
            if (t < 0.5f)
            {
                return QuadIn(t * 2) / 2;
            }

            // Both halves meet at 0.5 when t is 0.5.
            return 1 - QuadIn((1f - t) * 2) / 2;
        }
    }
}
