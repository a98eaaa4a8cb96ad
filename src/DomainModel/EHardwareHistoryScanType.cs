namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Enum for various scan types for which history will be persisted.
    /// </summary>
    public enum EHardwareHistoryScanType
    {
        /// <summary>
        /// Indicates that a default scan has been performed.
        /// </summary>
        DEFAULTSCAN,

        /// <summary>
        /// Indicates that a full scan has been performed.
        /// </summary>
        FULLSCAN,

        /// <summary>
        /// Indicates that a custom (blue open fix) scan has been performed.
        /// </summary>
        OPENCASE
    }
}
