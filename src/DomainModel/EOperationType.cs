namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents operation being performed on the UI. 
    /// For example systemscanpage is shown when regular scan is performed, upgrades page
    /// is shown when upgrades with DDVStartCheck is performed.
    /// Used by ApplictionPerformanceData.
    /// </summary>
    public enum EOperationType
    {
        /// <summary>
        /// Not an UI operation, or not available thru UI
        /// </summary>
        None,
        /// <summary>
        /// UI scan performed (this includes scan in system scan page, upgrades page or after support case is created)
        /// </summary>
        HardwareScan,
        /// <summary>
        /// Enumerate the PC
        /// </summary>
        Enumeration,
        /// <summary>
        /// Perform migration
        /// </summary>
        Migration,
        /// <summary>
        /// Perform OS Recovery
        /// </summary>
        OsRecovery,
        /// <summary>
        /// Software scan, default or SoftwareForVirus/AdmWin
        /// </summary>
        SoftwareScan,
        /// <summary>
        /// Scan for drivers and downloads
        /// </summary>
        DriverScan,
        /// <summary>
        /// Download drivers and downloads (without install)
        /// </summary>
        DriverDownload,
        /// <summary>
        /// Install drivers and downloads
        /// </summary>
        DriverInstall,
        /// <summary>
        /// Schedule hard scan (runs only in background)
        /// </summary>
        MandatoryScan,
        /// <summary>
        /// Schedule on demand scan
        /// </summary>
        RunAllScheduleScan,
        /// <summary>
        /// Fix a PUP
        /// </summary>
        FixPup,
        /// <summary>
        /// Initiates the Malware scan for security.
        /// </summary>
        Security,
        /// <summary>
        /// Perform Network optimization
        /// </summary>
        OptimizeNetwork,
        /// <summary>
        /// Perform System optimization
        /// </summary>
        TunePerformance,
        /// <summary>
        /// Perform clean files
        /// </summary>
        CleanFiles,
        /// <summary>
        /// Sequentially invokes the all the scans.
        /// </summary>
        WeeklyDiagsJob,

        ///<summary>
        ///last scan type remediation
        /// </summary>
        Remediation,
        /// <summary>
        /// Boost Performance result
        /// </summary>
        BoostPerformance
    }
}
