namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Enum for various types of proxy setting.
    /// </summary>
    public enum EProxyOption
    {
        /// <summary>
        /// Direct is 0 and is the default when no proxy option is set.
        /// </summary>
        Direct,
        Manual
    }
}
