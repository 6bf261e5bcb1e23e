using CyleBex.Events;

namespace CyleBex.Events
{
    /// <summary>
    /// Sent when the local user has signed in to the platform's services.
    /// </summary>
    public class PlatformServicesAuthenticatedEvent : MSEvent
    {
    }
}

namespace CyleBex.PlatformTools
{
    /// <summary>
    /// Sent when signing in fails; Message says why, for the player.
    /// </summary>
    public class PlatformSignInFailedEvent : MSEvent
    {
        public string Message;
    }

    /// <summary>
    /// Sent when something needs the platform's services but nobody is signed in; Message is for
    /// the player.
    /// </summary>
    public class PlatformServicesNotAuthenticatedEvent : MSEvent
    {
        public string Message;
    }
}
