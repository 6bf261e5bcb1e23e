using System;

namespace CyleBex.Events
{
    /// <summary>
    /// Sent when an initializable object finishes its setup. Listeners tell the objects apart by
    /// Type.
    /// </summary>
    public class InitializedEvent : MSEvent
    {
        /// <summary>
        /// The runtime type of the object that was initialized.
        /// </summary>
        public Type Type { get; private set; }

        /// <summary>
        /// A new event each call: one initialization can start another inside a listener, and a
        /// shared instance would then change under the listeners still waiting for the first.
        /// </summary>
        public static InitializedEvent GetEvent(object initialized)
        {
            return new InitializedEvent() { Type = initialized.GetType() };
        }
    }
}
