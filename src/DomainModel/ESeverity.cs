namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Severity of DCA events
    /// </summary>
    public enum ESeverity
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Critical
        /// </summary>
        CRITICAL,
        /// <summary>
        /// Major
        /// </summary>
        MAJOR,
        /// <summary>
        /// Low
        /// </summary>
        LOW
    }
}
