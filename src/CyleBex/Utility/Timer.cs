/*
 * A countdown of Length seconds driven by Time.deltaTime. It is polled each frame through Update,
 * which returns true once finished. Being a struct, it must be stored in a field, or updates are
 * lost on copies.
 */
using UnityEngine;

namespace CyleBex.Utility
{
    public struct Timer
    {
        public Timer(float time)
        {
            TimeLeft = time;
            Length = time;
        }

        public float TimeLeft { get; private set; }

        public float TimeLeftScalar
        {
            get
            {
                // Avoids dividing by zero for a zero-length timer and reports it as empty.
                if (Length == 0) return 0;
                return TimeLeft / Length;
            }
        }

        public float Length { get; private set; }

        public bool IsFinished => TimeLeft <= 0;

        public static Timer Start(float time)
        {
            return new Timer(time);
        }

        public void Reset()
        {
            TimeLeft = Length;
        }

        public bool Update()
        {
            return Update(1);
        }

        /// <summary>
        /// timeScale multiplies elapsed time, so 2 finishes in half the real time.
        /// </summary>
        public bool Update(float timeScale)
        {
            if (IsFinished == false)
            {
                TimeLeft -= Time.deltaTime * timeScale;
                // Clamps at zero so TimeLeftScalar stays within 0 to 1.
                if (TimeLeft < 0)
                {
                    TimeLeft = 0;
                }

                return IsFinished;
            }

            return IsFinished;
        }
    }
}
