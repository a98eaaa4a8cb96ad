namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// DCA.TGW Message keys.
    /// </summary>
    public enum EHwDiagKeys
    {
        /// <summary>
        /// Message
        /// </summary>
        Message,
        /// <summary>
        /// Full Results Location
        /// DordeTor Specific: E.g: Hardware.Result[0].FullResultsLocation
        /// </summary>
        FullResultsLocation,
        /// <summary>
        /// Filtered Results Location
        /// DordeTor Specific: E.g: Hardware.Result[0].FilteredResultsLocation 
        /// </summary>
        FilteredResultsLocation,
        /// <summary>
        /// Current Value of the progress indicator, should be a number
        /// </summary>
        CurrValue,
        /// <summary>
        /// Maximum value of the progress indicator
        /// </summary>
        MaxValue,
        /// <summary>
        /// Type e.g. single diagnosis or total diagnosis
        /// </summary>
        Type,
        /// <summary>
        /// Number of Diagnostics completed
        /// </summary>
        TestsCompleted,
        /// <summary>
        /// Currently running diagnostic
        /// </summary>
        TestsRunning,
        /// <summary>
        /// Name of the task currently running
        /// </summary>
        CurrentTask,
        /// <summary>
        /// Result of each individual Hardware Diag
        /// Possible values: 0bad, 1okay, 2maybe, 4error, 16skip, 32abort
        /// default is 2 which is maybe.
        /// </summary>
        Result,
        /// <summary>
        /// Duration of each DiagExecution
        /// </summary>
        Duration,
        /// <summary>
        /// Pid of the DordeTorClient
        /// </summary>
        ParentPID,
        /// <summary>
        /// comma seperated list of script names
        /// </summary>
        Scripts,
        /// <summary>
        /// unique id for the final complete result. This key is used in getting the final result.
        /// </summary>
        ResultKey,
        /// <summary>
        /// Value to check if remediation is available for Failed Hardware
        /// </summary>
        IsRemediationAvailable,
        /// <summary>
        /// comma seperated list of hardware diagnostic error codes
        /// </summary>
        HardwareErrorCodeList,
        /// <summary>
        /// Indicates whether a Hardware fatal error is detected
        /// </summary>
        IsFailureDetected,

        /// <summary>
        /// The type of the identified hardware failure.
        /// </summary>
        HwFailureType
    }
}
