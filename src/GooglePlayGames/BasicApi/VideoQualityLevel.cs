namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates the quality level of captured video.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown is -1, so the default value 0 is SD.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3
    }
}
