namespace CyleBex.Events
{
    /// <summary>
    /// Sent once when the game scene has set itself up, before the first round. Carries no data.
    /// </summary>
    public class GameInitEvent : MSEvent
    {
    }

    /// <summary>
    /// Sent when a new round resets the game state. Carries no data.
    /// </summary>
    public class GameResetEvent : MSEvent
    {
    }

    /// <summary>
    /// Sent when the PauseManager goes from running to paused.
    /// </summary>
    public class PauseEvent : MSEvent
    {
    }

    /// <summary>
    /// Sent when the last pause request is released.
    /// </summary>
    public class UnpauseEvent : MSEvent
    {
    }
}
