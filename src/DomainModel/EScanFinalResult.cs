namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// The different scan result
    /// </summary>
    public enum EScanFinalResult
    {
        /// <summary>
        /// The complete scan
        /// </summary>
        CompleteWithFix, 
        /// <summary>
        /// The complete scan
        /// </summary>
        CompleteWithScan,
        /// <summary>
        /// The complete with success
        /// </summary>
        CompleteWithSuccess,
        /// <summary>
        /// The complete with failure
        /// </summary>
        CompleteWithFailure,
        /// <summary>
        /// The user aborted.
        /// </summary>
        UserAborted,
        /// <summary>
        /// The aborted.
        /// </summary>
        Aborted,
        /// <summary>
        /// The not complete.
        /// </summary>
        NotComplete,
        /// <summary>
        /// The success.
        /// </summary>
        Success,
        /// <summary>
        /// The cancelled.
        /// </summary>
        Cancelled,
        /// <summary>
        /// The error.
        /// </summary>
        Error,
        /// <summary>
        /// Indicates that remnant files were found in the system, and the remnant file fix process is triggered.
        /// </summary>
        ApplyRemnant,
        /// <summary>
        /// Indicates that remnant files were found in the system. If the user proceed with the scan without
        /// aborting the scan, one of the RemnantFilesDetected/RemnantFilesDeleted will be sent.
        /// </summary>
        RemnantFilesDetected,
        /// <summary>
        /// Indicates that remnant files were found in the system, and not removed by the remnant file fix process.
        /// </summary>
        RemnantFilesDeleted

    }
}
