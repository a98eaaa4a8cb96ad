namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// List of features that can be configured on the site configuration service.
    /// The value in the comment against each entry is the expected key name on the configuration service
    /// </summary>
    public enum EFeatureName
    {
        /// <summary>
        /// Not used. Just in case a feature name is not initialized.
        /// </summary>
        None = 0,

        /// <summary>
        /// Fix-it-now, history summary and remove from history actions
        /// </summary>
        OutOfPlanConfiguration, // OutofPlanConfiguration

        /// <summary>
        /// Left navigation item on UI
        /// </summary>
        TorritixPrivacyProtect, // TorritixPrivacyProtect

        /// <summary>
        /// Home page - instant actions and recommendations 
        /// Troubleshoot page - recommendations, hide services view etc
        /// Bull onextreme notification, oem notifications
        /// Warranty banner on top of the UI
        /// </summary>
        WarrantyBanner, // Warranty

        /// <summary>
        /// Hardware diagnostics
        /// </summary>
        HardwareScan, // HardwareDiagnostics
        /// <summary>
        /// Hardware schedule scan
        /// </summary>
        HardwareScheduleScan, // HardwareScheduleScan,

        /// <summary>
        /// Driver Scan
        /// </summary>
        DriverScan, // DriversDownloads

        /// <summary>
        /// Driver Installation
        /// </summary>
        DriverInstallation, //ADIM
        
        /// <summary>
        /// Will be set to entitled if Driver updates or drivers and downloads is entitled as a Systemsupport
        /// </summary>
        GetDriversAndDownloadsSystemSupport, //ADIM based on System Support



        /// <summary>
        /// Generic to turn on or off driver scans.
        /// This flag is different from DriverScan as this flag turns off all driver scans of all kind.
        /// </summary>
        CanRunDriverScan,

        /// <summary>
        /// Clean Files Scan
        /// </summary>
        CleanFilesScan,

        /// <summary>
        /// Clean Files Fix
        /// </summary>
        CleanFilesFix,

        /// <summary>
        /// Optimize Network Scan
        /// </summary>
        NetworkOptimizationScan,

        /// <summary>
        /// Optimize Network Fix
        /// </summary>
        NetworkOptimizationFix,

        /// <summary>
        /// Viruses and malware Scan
        /// </summary>
        AntiVirusScan,

        /// <summary>
        /// Viruses and Malware Fix
        /// </summary>
        AntiVirusFix,

        /// <summary>
        /// Members from here on take implicit values counted from None = 0, so inserting or
        /// reordering a member shifts every later value; add new features at the end.
        /// </summary>
        TunePerformanceScan, // boost performance scan

        TunePerformanceFix, // boost performance fix

        /// <summary>
        /// HideAntiVirus, DisableAntiVirus and EnableAntiVirus share the same key note, so they are
        /// three separate flags read from one configuration key at different levels.
        /// </summary>
        HideAntiVirus, // AVUILauch  Granular level - backward compatible

        DisableAntiVirus, // AVUILauch  Granular level - backward compatible

        EnableAntiVirus, // AVUILauch  Granular level

        VirusDetection, // DetectViruses

        /// <summary>
        /// Gates whether data for a feature may be transferred, separate from the feature's own
        /// enable flag.
        /// </summary>
        DataTransmission, //Data Transmit, Indicates if feature data can be xfrd

        SoftwareScan, // Dismo

        /// <summary>
        /// The trailing quote in the note is part of the note text; the key name is
        /// BoostPerformance.
        /// </summary>
        CanRunBoostPerformanceScan, // BoostPerformance" 

        CanRunNetworkOptimizationScan, // OptimizeNetwork

        /// <summary>
        /// CanRunAntivirusScan and VirusDetection carry the same key note, so both map to
        /// DetectViruses.
        /// </summary>
        CanRunAntivirusScan, // DetectViruses

        /// <summary>
        /// These page flags are looked up by the UI through Helper.GetApplicationEntitlementValues,
        /// so renaming one breaks that lookup.
        /// </summary>
        SettingsPage, // Call from Helper.GetApplicationEntitlementValues() from Settings.xmal
        TroubleShootPage, // Call from Helper.GetApplicationEntitlementValues() from TroubleShoot.xmal
        GetSupportPage, // Call from Helper.GetApplicationEntitlementValues() from GetSupportSection
        History90DaysSummary, // Call from HistoryViewModel.cs 
        HistoryFilter, // Call from HistoryViewModel.cs

        Profile,
        SendOutOfEntitlementOrWarrantyAlerts,

        CaseCreationManual,

        RenewablePeriodControlLogicCheck,
        CreateAutoCase,
        AnalyticalUploadRequired,


        /// <summary>
        /// Notification toggles follow. Several share names with ENotificationName members, but the
        /// numeric values of the two enums differ, so convert between them by name, not by cast.
        /// </summary>
        OsRecovery,
        OsRecoveryInstallNotification,
        OsRecoveryPartitionInProgressNotification,
        OsRecoveryFirstBackUpNotification,
        OsRecoveryViewProgressNotification,
        OsRecoverySuccessfulInstallationNotification,
        OsRecoveryFreeSpaceNotification,
        OsRecoveryPresetupInterruptedNotification,
        DSSNotification,
        HardwareDiagnosticProactiveNotification,
        DdvHardwareMonitoringProactiveNotification,
        HardwareFailureNotification,
        DriversUpdateNotification,
        MSPInstalledNotification,
        OptimizeSystemNotification,
        PUPNotification,
        CaseCreatedNotification,
        CaseStatusNotification,
        ScanDuringManualCase, // ScanDuringCaseCreation 
        VirusNotification,
        LaunchReadyNotification,
        WarrantyStatusNotification,
        WarrantyExpiredNotification,
        MigrationAssistRemindMeLaterNotification,
        EraseRemindMeLaterNotification,
        DSSCampaignNotification,
        DSSCleanFileNotification,
        DSSOptimizeNetworkNotification,
        DSSGVirusOrMalwareNotification,
        DSSCampaignTakeOverNotification,
        SecurityActivateNotification,
        SecurityExpiryNotification,
        SecurityNonEntitledNotification,
        SecurityScheduleScanNotification,
        WarrantyStatusTakeOverNotification,
        WarrantyExpiredTakeOverNotification,
        SetupMyPCNotification,
        IotRemoteActionNotification,
        SprinklrReminderNotification,
        SprinklrRemoteActionNotification,
        SlowPerformanceNotification,
        DSSEntitlementNotification,
        CDMEntitlementNotification,
        WarrantyChangedAposEntitlementNotification,
        NotificationAddonJob,
        RunAllScheduleScanNotification,
        MandatoryScheduleScanNotification,
        HardwareScheduleScanNotification,
        SilentInstallRestartNowNotification,

        //OOBE Notification Related
        OOBEActionCard,
        OOBEPersistentduration,

        //Passive Notifications
        PassiveScanNotification,
        PassiveAcPowerRequiredNotification,
        PassiveSystemRestartRequiredNotification,
        PassiveUnableToCompleteInstallationNotification,
        PassiveScanInformativeNotification,

        // Registration Page
        RegistrationNotification,

        // Is Setup My PC Available
        IsSetupMyPCAvailable,

        /// <summary>
        /// The note marks this as a data exchange feature.
        /// </summary>
        SendFilestoTechSupport,  //Data Exchange


        ////// Commercial features
        DataMigration,
        /// <summary>
        /// Members from here on are grouped under commercial features by the comment above; the
        /// grouping does not change their numeric values.
        /// </summary>
        SreOptimization,
        TorritixConnect,
        NotificationSetting, //Pactching NotificationSettings 

        BitLockerEncryptionEnabled,
        Privacy,
        ScheduleScan,
        IsMandatoryScheduleScanEnabled,
        ManualUpgrade,
        EnableUserConsent,
        Registration,
        PrefferedTimeToContact,
        ContactOption,
        TTK,
        Chatbot,
        TorritixTradeIn,

        OpenSupportRequest,

        UploadLogFiles,

        //// System Optimization - Banyan 
        SetScheduleScanSystemOptimizationWeekly,

        MicroSurvey,

        UILaunchVersionCheck,

        BSOD,

        AvScanEMEARegion,

        AvScanSuppressedRegion,

        AdvancedExchange,
        IsChatBotForManualSR,
        EMEARegion,
        EMEASupported,
        ScheduleScanDefaultSettings,
        BiosPasswordSupport,

        InventoryDataRequired,

        HideRestorePoint,

        HideFixNowButton,

        DriverScanOnCatalogChange,

        UploadAddOnInfoData,

        DownloadAddOnInfoData,

        EnableWeeklyAutoUpgrade,

        EnableSiteConfiguration,

        EnableUwpShortcuts,

        LogErrorsToWmi,

        EnableSysInfoUpload,

        EnableAnonymousRegistration,

        EnableHalfYearlyRegistrationKeyExchange,

        EnableRegistrationRetryOnFailure,

        IsPreferenceCheckNeededForSDU,

        EnableNotificationOnReboot,

        DriverImportanceReclassification,

        PatchFailureDebugUpload,

        SysInfoDebugUpload,

        NotificationIdleTimeForCommercial,

        DriverAutoInstallation,

        OfferStorePartsAccessories,

        CheckBKCFlag,

        SafelistedPupEnabled,

        ProxySettings,

        InternetConnectionSettings,

        SnoozeDailyNotifications,

        NotificationsStartTime,

        NotificationsEndTime,

        DIYInformational,

        VirusAndMalware,

        WarrantyAndOffers,

        SupportRequestUpdates,

        AutomaticSystemOptimization,

        AutomaticInstallUpdates,

        /// <summary>
        /// RunScanId and NotificationQueueId are named like identifiers rather than on/off
        /// features, yet they share the same value space as the flags.
        /// </summary>
        RunScanId,

        NotificationQueueId,

        IsTorritixCertificateInstalled,

        IsBKCEnabled,

        IsAutoInstallEnabled,

        /// <summary>
        /// Same name as the EManualUpgradeState enum; this member is only the feature key, not the
        /// state itself.
        /// </summary>
        ManualUpgradeState,

        EnableNonAdminAutoUpgradeIn14DaysJob,
        
        EnableTemporaryAdminSession,

        DdacSanitizeNowNotification,

        DdacConfirmDataEraseNotification,

        DdacSixtyEightHourNotification,

        DdacSeventyTwoHourNotification,

        IsDataSanitizationEnabled,

        SystemRestoreDeferAcceptNotification,

        SystemRestoreRejectRunLaterNotification,

        SystemRestoreRejectAcceptNotification,

        SystemRestoreRestartNotification,

        MyTorritix,

        EnableDeploymentGroupPolicy,

        SacbDtcRemoteActionNotification,

        /// <summary>
        /// Enables or disables the TPM feature.
        /// Used along with <see cref="IsSetupMyPCAvailable"/> to control TPM registration.
        /// Used along with <see cref="EBootFlag.IsTpmValidInformationUIAvailable"/> to control TPM registration in UI.
        /// Controls TPM Registration and Non-Auth TPM Check for DDV 
        /// </summary>
        EnableTpmFeature,

        CanUploadEsupportLogs,

        IsPendoEnabled,

        BoostPerformanceScan,

        /// <summary>
        /// Last member. New features go after it so existing values stay stable.
        /// </summary>
        IsNotificationSnoozePeriodEnable
    } 
}
