/*
 * Message tracker keys with implicit ordinals 0 to 29 in declaration order, starting with
 * RunHWDiags at 0.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Enumeration for Message tracker key.
    /// </summary>
    public enum EMessageTrackerkey
    {
        RunHWDiags,
        DoEnumeration,
        CDMInit,
        Migration,
        CleanFilesScan,
        OptimizeNetworkScan,
        TunePerformanceScan,
        SecurityScan,
        OsRecovery,
        OsRecoveryPreSetup,
        OsRecoveryScan,
        UIDrivers,
        ScheduleScanDrivers,
        DIYSoftwareScan,
        CancelSoftwareScan,
        ScheduleScanSystemOptimization,
        JobStatusForCDM,
        EsupportDriver,
        Remediation,
        Pcdr,
        IDiags,
        /// <summary>
        /// The number in a DIY name is not its value: DIY1Scan is 21 and DIY20Scan is 28.
        /// </summary>
        DIY1Scan,
        DIY3Scan,
        DIY4Scan,
        DIY5Scan,
        DIY6Scan,
        DIY13Scan,
        DIY15Scan,
        DIY20Scan,
        BoostPerformanceScan
    }
}
