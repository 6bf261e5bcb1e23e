namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates the state of the video capture overlay.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// No member uses 0, so the default value matches no named state.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }
}
