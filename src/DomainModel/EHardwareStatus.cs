namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Hardware Diagnostic Status
    /// </summary>
    public enum EHardwareStatus
    {
        /// <summary>
        /// Informational status
        /// </summary>
        Normal,
        /// <summary>
        /// Warning status
        /// </summary>
        Warning,
        /// <summary>
        /// Any failures or fatal error will be treated as error status
        /// </summary>
        Error
    }
}
