using System;
using System.Collections.Generic;

namespace CyleBex.Events
{
    /// <summary>
    /// Global publish/subscribe hub. Listeners are kept per event class and called in the order
    /// they were added. A listener may add or remove listeners while an event is dispatched: one
    /// added during a dispatch first hears the next dispatch, and one removed before its turn is
    /// not called.
    /// </summary>
    public static class EventDispatcher
    {
        public delegate void EventDelegate<T>(T e) where T : MSEvent;

        /// <summary>
        /// One registration: the delegate as given (to find it again on removal) and a caller that
        /// casts the event back to the listener's type.
        /// </summary>
        private class Listener
        {
            public readonly Delegate Original;
            public readonly Action<MSEvent> Invoke;

            public Listener(Delegate original, Action<MSEvent> invoke)
            {
                Original = original;
                Invoke = invoke;
            }
        }

        private static readonly Dictionary<Type, List<Listener>> listeners = new Dictionary<Type, List<Listener>>();

        public static void AddListener<T>(EventDelegate<T> listener) where T : MSEvent
        {
            List<Listener> list;
            if (!listeners.TryGetValue(typeof(T), out list))
            {
                list = new List<Listener>();
                listeners.Add(typeof(T), list);
            }
            list.Add(new Listener(listener, e => listener((T)e)));
        }

        /// <summary>
        /// Removes the earliest registration of an equal delegate (same method and target); an
        /// unknown listener is ignored.
        /// </summary>
        public static void RemoveListener<T>(EventDelegate<T> listener) where T : MSEvent
        {
            List<Listener> list;
            if (!listeners.TryGetValue(typeof(T), out list))
                return;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Original.Equals(listener))
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Sends the event to the listeners of its runtime class.
        /// </summary>
        public static void Dispatch(MSEvent e)
        {
            List<Listener> list;
            if (!listeners.TryGetValue(e.GetType(), out list) || list.Count == 0)
                return;

            // Iterates a copy, so listeners changed during the dispatch do not disturb it; each one
            // is checked against the live list so a listener removed meanwhile is skipped.
            Listener[] snapshot = list.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                if (list.Contains(snapshot[i]))
                    snapshot[i].Invoke(e);
            }
        }
    }
}
