namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Types of scan.
    /// </summary>
    public enum EScanType
    {
        /// <summary>
        /// Scan is 0 and is the default.
        /// </summary>
        Scan,
        Fix
    }
}
