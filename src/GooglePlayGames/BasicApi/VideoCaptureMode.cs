namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates the current video capture mode for the game.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown video capture mode.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Indicates the game is currently capturing video and saving the video to a file.
        /// </summary>
        File = 0,

        /// <summary>
        /// Indicates the game is currently using the stream API to capture and stream video.
        /// </summary>
        Stream = 1
    }
}
