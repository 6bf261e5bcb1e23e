namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Visible status of the events.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is hidden on the platform. This event is a result of a user performing an in
        /// game action that is recorded by the game's clients and reported to the Play Games
        /// Services platform.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event is revealed on the platform. This event may or may not exist in the game but
        /// is visible to the user through the API so that quests can be created based on it.
        /// </summary>
        Revealed = 2,
    }
}
