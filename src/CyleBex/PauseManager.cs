/*
 * Counts nested pause requests. Pause is dispatched only when the count goes from zero to one, and
 * Unpause only when the count returns to zero, so several callers can pause without undoing each
 * other.
 */
using CyleBex.Events;

namespace CyleBex
{
    public class PauseManager : Singleton<PauseManager>
    {
        private uint pauseCount;

        public bool IsPaused => pauseCount > 0;

        public void Pause()
        {
            pauseCount++;
            if (pauseCount == 1)
            {
                EventDispatcher.Dispatch(EventCache.Pause);
            }
        }

        public void Unpause()
        {
            if (!IsPaused) return;
            pauseCount--;
            if (!IsPaused)
            {
                EventDispatcher.Dispatch(EventCache.Unpause);
            }
        }

        public void ForceUnpause()
        {
            if (!IsPaused) return;
            // Drops every outstanding request at once, so later Unpause calls return early.
            pauseCount = 0;
            EventDispatcher.Dispatch(EventCache.Unpause);
        }
    }
}
