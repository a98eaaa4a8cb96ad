namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Internet connection status information.
    /// </summary>
    public enum ENetworkConnection
    {
        /// <summary>
        /// ConnectedWithProxy is 0, so an unset value reads as connected, not as NoInternet.
        /// </summary>
        ConnectedWithProxy,
        ConnectedWithDirect,
        NoInternet
    }
}
