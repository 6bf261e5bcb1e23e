namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where the data to be retrieved comes from (e.g. only from cache, or only from network,
    /// or from cache falling back to the network if the cache is stale/nonexistent). This is ignored
    /// on iOS.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Get data from the cache, but fall back to network if the
        /// cache is not available or up-to-date.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Get data from the network only.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
