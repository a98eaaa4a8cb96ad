namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Cheked preference that are set by the user
    /// </summary>
    public enum EPreference
    {
        /// <summary>
        /// None is 0. Members are implicitly numbered, so add new preferences at the end.
        /// </summary>
        None,
        AcceptInstallUpdate,
        SwInfoCollection,
        IdentificationInformation,
        ShowNotification,
        ShowUserInterface,
        ManageDriver,
        ScheduleScan,
        CleanFiles,
        TunePerformance,
        NetworkOptimization,
        VirusDetection,
        ScanHardware,
        Role,
        ShowScheduleScanUserInterface,
        FileUpload,
        /// <summary>
        /// Remote scan notifications will be suppressed=True
        /// Remote scan notifications will not be suppressed=False
        /// Default = False
        /// </summary>
        SuppressRemoteScanNotification,

        /// <summary>
        /// Remote reboot notifications will be suppressed=True
        /// Remote reboot notifications will not be suppressed =False
        /// Default = False
        /// </summary>
        SuppressRebootNotification,

        /// <summary>
        /// Custom catalog driver fix action origination
        /// RemoteAction = CLC
        /// Notification = Notification
        /// Default = RemoteAction
        /// </summary>
        CustomCatalogDriverFix,
        
        /// <summary>
        /// Members from here on have no summaries; each is read as its own preference key.
        /// </summary>
        CanRunOnlyNonStressTests,

        CanRunCleanFilesScheduleScan,

        CanRunTunePerformanceScheduleScan,

        CanRunNetworkOptimizationScheduleScan,

        CanRunVirusAndMalwareScheduleScan,

        EnableBackgroundScan,

        CanApplySmartDriverModel,

        CanRegisterMandatoryScanJob,

        IsElevated,

        /// <summary>
        /// RemoteActionStartTime and RemoteActionEndTime hold times rather than on/off values.
        /// </summary>
        RemoteActionStartTime,

        RemoteActionEndTime,

        DcrmPreferenceUpdatedOn,

        BoostPerformance,

        CanRunBoostPerformanceScheduleScan,

        CanRunHardwareScaByNonAdminUser,

        /// <summary>
        /// Last member; new preferences go after it.
        /// </summary>
        CanRunDriverInstallByNonAdminUser
    }
}
