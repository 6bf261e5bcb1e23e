namespace CyleBex.Events
{
    /// <summary>
    /// Base of every event sent through the EventDispatcher. Listeners subscribe by the event's
    /// own class, so each kind of event is a class of its own.
    /// </summary>
    public abstract class MSEvent
    {
    }
}
