namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// All possible values for Source key in diagnosticResponse
    /// </summary>
    // Always add new SSA enum datatype at the end.
    public enum EScanSource
    {
        /// <summary>
        /// None is 0. Later members are implicitly numbered, so new sources go at the end.
        /// </summary>
        None,
        /// <summary>
        /// Source of the operation is UI
        /// </summary>
        UI,
        /// <summary>
        /// Source of the operation is eSupport
        /// </summary>
        eSupport,
        /// <summary>
        /// Source of the operation is Scheduler
        /// </summary>
        Scheduler,
        /// <summary>
        /// Source of the operation is TD
        /// </summary>
        TechDirect,
        /// <summary>
        /// Source of the operation is Chat
        /// </summary>
        Chat,
        /// <summary>
        /// Source of the operation is TTK
        /// </summary>
        TTK,
        /// <summary>
        /// Operation it silent as part of schedule scan
        /// </summary>
        SilentScheduleScan,
        /// <summary>
        /// Invoked from OsRecovery.
        /// </summary>
        OsRecovery,
        /// <summary>
        /// Invoked from TD for IoT devices.
        /// </summary>
        IotRemoteScan,
        /// <summary>
        /// Source of the operation is BSOD. Used to scan on BSOD being triggered.
        /// </summary>
        BSOD,
        /// <summary>
        /// Above timeout support request is handled by support center agent Torritix Manual Case. Used for DDV when scan not being triggered within 90 mins.
        /// </summary>
        ManualCase,
        /// <summary>
        /// Full hardware scan from Dynamic device view.
        /// </summary>
        UIFullHardwareScan,
        /// <summary>
        /// Scan triggered as a part of remediation feature.
        /// </summary>
        Remediation
    }
}
