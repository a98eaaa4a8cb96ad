namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Return codes defined for process
    /// </summary>
    public enum EReturnCode
    {
        /// <summary>
        /// Places -1 as Unknown Error
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Success = 0 is declared last, but its value is still 0, so casting a zero exit code
        /// gives Success.
        /// </summary>
        SignFailed = 1,
        AccessDenied = 5,
        Success = 0
    }
}
