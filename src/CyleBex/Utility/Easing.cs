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
            // This is the mirror 1 - t*t, which falls from 1 to 0 rather than rising.
            return 1 - QuadIn(t);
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
