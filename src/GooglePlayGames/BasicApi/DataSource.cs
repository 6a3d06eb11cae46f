namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source to use when opening a saved game.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Use data from the local cache. If no data is available in this cache, fall back to the
        /// network. This is the default.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Go "network only".  Go to the network to get fresh data; meaning if fresh data
        /// is not available, an error is reported. Only use this option when fresh
        /// data is required.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
