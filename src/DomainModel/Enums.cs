/*
 * Declares the named integer codes the client uses for statuses, setting keys, message ids and
 * categories. Each type is a plain enum with no explicit base type, so it is backed by int, and
 * its behavior lies only in how other code casts, compares, parses or stores these values. Most
 * enums number members from 0 in declaration order, but several leave gaps, start at 1 or declare
 * values out of numeric order, so a member's number cannot be inferred from its position. Some
 * names recur across enums with different numbers, so an int cast from one enum to another changes
 * the meaning.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Values run 0 to 7 in declaration order. Every number is written out, so inserting a member
    /// in the middle shifts nothing, but reusing a number would make two names share one value.
    /// </summary>
    public enum AddOnActionType
    {
        DoValidation = 0,
        GetCampaignType = 1,
        DoAction = 2,
        ExecuteAction = 3,
        GetNotificationBehavior = 4,
        TakeOverNotificationDetails = 5,
        PostAction = 6,
        FrameworkInput = 7,
    }

    /// <summary>
    /// Has the same seven names with the same numbers, 0 to 6, as EBradburyDriverTypeNames, so an
    /// int cast between the two keeps the name:
    /// (EBradburyDriverTypeNames)(int)BradburyDriverTypeNames.Bios yields Bios, value 2. Changing
    /// one enum without the other breaks that match.
    /// </summary>
    public enum BradburyDriverTypeNames
    {
        Bundle = 0,
        Firmware = 1,
        Bios = 2,
        Application = 3,
        Application2 = 4,
        Driver = 5,
        IsvDriver = 6,
    }

    /// <summary>
    /// None is 0, so a field of this type that was never assigned reads as None. The other members
    /// take 1 to 4.
    /// </summary>
    public enum CampaignType
    {
        None = 0,
        Silent = 1,
        Interactive = 2,
        Hybrid = 3,
        DordeTor = 4,
    }

    /// <summary>
    /// UnKnown is 0 and is therefore the default value of any uninitialized Channel. The only other
    /// member is WhatsApp at 1.
    /// </summary>
    public enum Channel
    {
        UnKnown = 0,
        WhatsApp = 1,
    }

    /// <summary>
    /// Active is 0, so default(ClientStatus) is Active rather than a neutral state. An object whose
    /// status was never set reports Active.
    /// </summary>
    public enum ClientStatus
    {
        Active = 0,
        Registered = 1,
        Deregistered = 2,
    }

    /// <summary>
    /// The names are upper case, and ToString returns them exactly as written:
    /// ClientSubType.CONSUMER prints CONSUMER and has the value 2.
    /// </summary>
    public enum ClientSubType
    {
        COMMERCIALWINDOWS = 0,
        COMMERCIAL = 1,
        CONSUMER = 2,
    }

    /// <summary>
    /// Mixes sequential codes with sparse ones: 0 to 25, then 50 to 80, then 100, 1608, and a run
    /// from 1073807364 to 1073807373. Numbers 26 to 49 and 81 to 99 have no name, so casting such
    /// an int gives a value whose ToString is just the digits and for which Enum.IsDefined returns
    /// false. Every value fits in int, so the large codes need no wider base type.
    /// </summary>
    public enum DriverExitCode
    {
        Pending = 0,
        Succeeded = 1,
        Failed = 2,
        RequiresReboot = 3,
        Manual = 4,
        ExitedWithErrors = 5,
        RebootingSystem = 6,
        NotApplicable = 7,
        MissingDependency = 8,
        FileNotFound = 9,
        InvalidDigitalSignature = 10,
        InvalidChecksum = 11,
        PowerAdapterRequired = 12,
        BitLockerAndTpmInUse = 13,
        Cancelled = 14,
        PendingSelfUpdate = 15,
        IncorrectBIOSPassword = 16,
        BIOSPasswordRequired = 17,
        ConferenceCallInProgress = 18,
        WindowsUpdateInProgress = 19,
        InvalidFileSize = 20,
        DownloadFailed = 21,
        None = 22,
        UnknownCode = 23,
        /// <summary>
        /// RestartRequired (24), RequiresReboot (3) and REBOOT_REQUIRED (73) are three distinct
        /// values. A switch over exit codes needs a separate case for each of them that should be
        /// handled alike.
        /// </summary>
        RestartRequired = 24,
        /// <summary>
        /// EDriverInstallationErrorCode uses this name for 22 and EDriverInstallationStatus uses it
        /// for 25, so only the latter matches this number.
        /// </summary>
        RecommendedDriverInstallationFailed = 25,
        /// <summary>
        /// Starts the run after the unnamed 26 to 49 gap. The names from here through
        /// CrmSAAgentFailure also exist in EDriverInstallationErrorCode at 23 to 29, so a numeric
        /// cast between the two enums does not carry these names across.
        /// </summary>
        InvalidServiceTag = 50,
        BIOSPasswordNotFound = 51,
        CRMInternalError = 52,
        CRMNotConfigured = 53,
        CRMNotReachable = 54,
        BIOSPasswordDecryptionFailure = 55,
        CrmSAAgentFailure = 56,
        HeaderDetails = 57,
        Running = 58,
        WaitingForReboot = 59,
        Suppressed = 60,
        Downloading = 61,
        Downloaded = 62,
        Error = 63,
        Installing = 64,
        Installed = 65,
        InstallError = 66,
        Done = 67,
        Complete = 68,
        Cancelling = 69,
        /// <summary>
        /// Several outcomes appear twice under different spellings with different numbers, for
        /// example Error 63 and ERROR 70, RebootingSystem 6 and REBOOTING_SYSTEM 77, and
        /// NotApplicable 7 and NOT_APPLICABLE 100. A case-sensitive Enum.Parse of "ERROR" gives 70
        /// and one of "Error" gives 63, while a case-insensitive name lookup cannot tell those two
        /// apart.
        /// </summary>
        ERROR = 70,
        SUCCESSFUL = 71,
        UNSUCCESSFUL = 72,
        REBOOT_REQUIRED = 73,
        DEP_SOFT_ERROR = 74,
        DEP_HARD_ERROR = 75,
        ERROR_INSTALL_PLATFORM_UNSUPPORTED = 76,
        REBOOTING_SYSTEM = 77,
        PASSWORD_REQUIRED = 78,
        NO_DOWNGRADE = 79,
        REBOOT_UPDATE_PENDING = 80,
        NOT_APPLICABLE = 100,
        UNKNOWN_OPTION = 1608,
        /// <summary>
        /// From here the values are consecutive, 1073807364 through 1073807373. A member added
        /// after INVALID_INVENTORY_XML without an explicit value would therefore get 1073807374.
        /// </summary>
        APPLICATION_EXIT = 1073807364,
        NO_SYSTEM_ID = 1073807365,
        NO_AVAILABLE_CATALOG = 1073807366,
        SYSTEM_NOT_SUPPORTED_BY_ANY_CATALOG = 1073807367,
        SYSTEM_NOT_SUPPORTED_BY_AVAILABLE_CATALOG = 1073807368,
        INVENTORY_COLLECTION_FAILED = 1073807369,
        DOWNLOAD_ERROR = 1073807370,
        ALL_RESULTS_REMOVED_BY_FILTERING = 1073807371,
        ALL_INVENTORIED_RESULTS_REMOVED_BY_FILTERING = 1073807372,
        INVALID_INVENTORY_XML = 1073807373,
    }

    /// <summary>
    /// Starts at 1 and has no 0 member. default(DriverInstallationStatus), the value of an unset
    /// field, is therefore an unnamed 0 that prints as "0" and matches none of the four cases.
    /// </summary>
    public enum DriverInstallationStatus
    {
        Success = 1,
        Failed = 2,
        Restart = 3,
        Manual = 4,
    }

    /// <summary>
    /// None is 0, so an unset value reads as None. Values 1 to 6 follow declaration order, so a
    /// numeric comparison puts Completed (5) above DoAction (4).
    /// </summary>
    public enum EActionTaken
    {
        None = 0,
        Open = 1,
        RemindMeLater = 2,
        NeverRemindMe = 3,
        /// <summary>
        /// AddOnActionType also has a DoAction, at 2 instead of 4, so the two are not
        /// interchangeable by int cast.
        /// </summary>
        DoAction = 4,
        Completed = 5,
        Expired = 6,
    }

    /// <summary>
    /// ServiceStartCompleted is 0, so an uninitialized event value reads as that member.
    /// </summary>
    public enum EAgentEvents
    {
        ServiceStartCompleted = 0,
        DriverCatalogChangedEvent = 1,
    }

    /// <summary>
    /// Numbers follow declaration order from 0 to 4, and OnDemandScan at 0 is the default. DDV also
    /// appears in EEventSource with the same value, 1.
    /// </summary>
    public enum EAlertFlowSource
    {
        OnDemandScan = 0,
        DDV = 1,
        ScheduledScan = 2,
        Enqueue = 3,
        ManualCase = 4,
    }

    /// <summary>
    /// None is 0 and is the default. FA, TDP and PDP take 1 to 3 in order.
    /// </summary>
    public enum EAlertResolutionType
    {
        None = 0,
        FA = 1,
        TDP = 2,
        PDP = 3,
    }

    /// <summary>
    /// Values run 0 to 9 in declaration order, with None as the default.
    /// </summary>
    public enum EAlertServiceType
    {
        None = 0,
        PartsOnly = 1,
        PartsandLabor = 2,
        MailIn = 3,
        CarryIn = 4,
        CollectandReturn = 5,
        LaborOnly = 6,
        Other = 7,
        ReturnToBase = 8,
        Depot = 9,
    }

    /// <summary>
    /// Members are declared out of numeric order, and Enum.GetValues and Enum.GetNames list them by
    /// value, not by declaration: None 0, RecommendationAvailable 10, CaseCreationCompleted 20,
    /// NoValidAlerts 30, ShowPurchaseOption 40, then the 1xx, 2xx and 3xx codes. The values are
    /// sparse, so an unlisted int such as 50 casts to an unnamed value.
    /// </summary>
    public enum EAlertStatus
    {
        None = 0,
        NoValidAlerts = 30,
        ShowPurchaseOption = 40,
        RecommendationAvailable = 10,
        RecommendationFailed = 110,
        RecommendationNotAvailable = 111,
        FileUploadFailed = 120,
        RegistrationFailed = 140,
        InvalidToken = 150,
        InMaintenanceMode = 160,
        UnknownEntitlement = 210,
        InvalidEntitlement = 220,
        PrivacyNotEnabled = 230,
        NoAlertsFound = 240,
        /// <summary>
        /// 310 to 316 run consecutively here. A member inserted right after
        /// DisabledOrOoeRecommendationFailed without an explicit value would take 317.
        /// </summary>
        PolicyFileError = 310,
        ExistingDeniedAlerts = 311,
        NotInRenewablePeriod = 312,
        Error = 313,
        NoNetworkAvailable = 314,
        DisabledOrOoeRecommendationCompleted = 315,
        DisabledOrOoeRecommendationFailed = 316,
        /// <summary>
        /// Although declared after the 3xx codes, this group takes 20 and 130 to 137, which lie
        /// between FileUploadFailed at 120 and RegistrationFailed at 140. A new member must avoid
        /// every number already used anywhere in the enum, not just the numbers next to it.
        /// </summary>
        CaseCreationCompleted = 20,
        CaseCreationFailed = 130,
        UserNotRegistered = 131,
        ContactDetailsNotFound = 132,
        InvalidProfileId = 133,
        NeverRemindMe = 134,
        PurchaseOptionClicked = 135,
        InvalidServiceTag = 136,
        InvalidSubClientType = 137,
    }

    /// <summary>
    /// FixPup and UIInstance also appear in EApiMessageId, at 40 and 55 instead of 2 and 6. Values
    /// must be converted between the two enums by name, not by int cast.
    /// </summary>
    public enum EApiCommand
    {
        Start = 0,
        RunDefault = 1,
        FixPup = 2,
        ScanUIStatus = 3,
        FixUIStatus = 4,
        RunFullScan = 5,
        UIInstance = 6,
    }

    /// <summary>
    /// Values run without gaps from 0 to 57 in declaration order, so each number equals the
    /// member's position. None at 0 is the default.
    /// </summary>
    public enum EApiMessageId
    {
        None = 0,
        HardwareDevice = 1,
        HardwareDiags = 2,
        OsRecoveryInitialization = 3,
        OsRecoveryInstall = 4,
        OsRecoveryTroubleshoot = 5,
        OsRecoveryRestorePoints = 6,
        OsRecoverySpaceCheck = 7,
        OsRecoverySaveSettings = 8,
        OsRecoveryApplySnapShot = 9,
        OsRecoveryBackUpExists = 10,
        OsRecoveryDriverScan = 11,
        OsRecoveryDriverInstall = 12,
        OsRecoveryServiceVersion = 13,
        CompatibilityMigrationResponse = 14,
        PreCheckMigrationResponse = 15,
        MigrationInfoDetails = 16,
        MigrationInfoRecalculateSpaceInformationResponse = 17,
        MigrationInfoUISetUpdatedDriveMapping = 18,
        MigrationInfoUIFolderTreeDetailsResponse = 19,
        PairingCodeRequestDetails = 20,
        PairingConfirmation = 21,
        InstallApplicationResponse = 22,
        CloseApplicationResponse = 23,
        MigrationDetailedReportResponse = 24,
        MigrationExpandDetailReportTree = 25,
        MigrationUIDetailedReportResponse = 26,
        MigrationStatus = 27,
        MigrationUICancel = 28,
        MigrationUIStop = 29,
        MigrationError = 30,
        MigrationReportResponse = 31,
        DriverScan = 32,
        DriverInstall = 33,
        DriversDownload = 34,
        RunAll = 35,
        CleanFiles = 36,
        OptimizeNetwork = 37,
        TunePerformance = 38,
        Security = 39,
        FixPup = 40,
        GetPup = 41,
        DIY1 = 42,
        DIY1Wireless = 43,
        DIY1Wired = 44,
        DIY1Recheck = 45,
        DIY3 = 46,
        DIY4 = 47,
        DIY5 = 48,
        DIY6 = 49,
        DIY13 = 50,
        DIY15 = 51,
        DIY20 = 52,
        DIY20Recheck = 53,
        SoftwareScan = 54,
        UIInstance = 55,
        IotRemoteAction = 56,
        BoostPerformance = 57,
    }

    /// <summary>
    /// Holds 133 members numbered 0 to 132 with no gaps and no repeats. Appending a new key as 133
    /// leaves every existing value unchanged, while reusing a number would make two names resolve
    /// to the same setting value.
    /// </summary>
    public enum EAppSetting
    {
        Privacy = 0,
        IsLegacyUpgrade = 1,
        BitLockerEncryptionEnabled = 2,
        EncryptDecryptKey = 3,
        IsNotificationsEnabled = 4,
        SaLanguage = 5,
        ApplicationDataPath = 6,
        IsFirstServiceStartMspCompleted = 7,
        IsUpgradeServiceStartMspCompleted = 8,
        DSSBannerClicked = 9,
        IsMigrationBannerClicked = 10,
        MigrationIncompleteBannerClicked = 11,
        UserConsent = 12,
        AVScan = 13,
        WarrantyBanner = 14,
        IsMigrationRemindLaterClicked = 15,
        MigrationRemindLaterTime = 16,
        IsDataMigrationHomePageShown = 17,
        LastHBTimeStamp = 18,
        IsNewMachineFrequentHBUpdate = 19,
        IsUpdateVersionRegistrationSuccess = 20,
        NotificationIdleTime = 21,
        IsDownloadRetryRequiredForAddOn = 22,
        DownloadRetryCountForAddOn = 23,
        NotificationTypeIds = 24,
        IsUpgrade = 25,
        IsServiceTagChangeDetected = 26,
        EraseRemindLaterClicked = 27,
        EraseRemindLaterTime = 28,
        IsUIConnected = 29,
        AutoUpgradeChecksum = 30,
        IsSetupMyPCNotificationShown = 31,
        IsMicroSurveyRatingCompleted = 32,
        AntiVirusApiSuccess = 33,
        DPPScheduleScanNotificationTriggered = 34,
        DPPScheduleScanNotificationToBePushed = 35,
        LastBSODScanTime = 36,
        DDVLastTimeStamp = 37,
        IotTNCLastAcceptedTime = 38,
        NotificationApprovedTimeStamp = 39,
        ProductScanEnabled = 40,
        IsFullPackageInstalled = 41,
        Source = 42,
        LastMicroSurveyTimeStamp = 43,
        MaintenanceModeTimeStamp = 44,
        AutoCaseCreation = 45,
        IsManualCaseTriggered = 46,
        LatestDiagsInfoFilePath = 47,
        DPPScheduleScanPrivacyProtectionNotificationPushDate = 48,
        SysInfoSentTimeStamp = 49,
        SysInfoValidationFailTimeStamp = 50,
        IsSAAutoLaunch = 51,
        IsAutoUpgrade = 52,
        IsHalfHourOnlyJobExecuted = 53,
        MissingNotificationRetryCountForAddOn = 54,
        IsMissingNotificationRetryRequiredForAddOn = 55,
        MissingNotificationTypeIdsInCAB = 56,
        CanSkipRevocationCheck = 57,
        OPMSeedValue = 58,
        OPMHostAddress = 59,
        IsShortcutRequired = 60,
        ShortcutType = 61,
        ShortcutPath = 62,
        IsDesktopShortcutCreated = 63,
        OldShortcutPath = 64,
        OldShortcutType = 65,
        CommercialOrgin = 66,
        DeploymentType = 67,
        DeviceGroupName = 68,
        IsServerUpdated = 69,
        IsSecurityScanDone = 70,
        LastWarrantyCallDateTime = 71,
        IsTorritixCertificateInstalled = 72,
        Locale = 73,
        FormatedFullSysInfoTimeStamp = 74,
        IotRequestId = 75,
        OOBERegistrationtimeStamp = 76,
        AssetDetailsRetryCount = 77,
        RetryUpdateVersionCount = 78,
        LastMyAccountOpenIdCall = 79,
        IsFreshInstall = 80,
        SymmetricKey = 81,
        RsaKeyXmlString = 82,
        Jwt = 83,
        PublicCertificate = 84,
        LastHostNameSent = 85,
        IsChinaCountry = 86,
        LegacyRegistrationId = 87,
        IsTdSystemRestartRequired = 88,
        PowerAdapterNotificationCount = 89,
        IsBKCEnabled = 90,
        IsAutoInstallEnabled = 91,
        AlertPolicyVersion = 92,
        LastSentIsChinaCountrySetting = 93,
        IotSiteConfigTime = 94,
        RunScanId = 95,
        MissingRemediationIdsInCAB = 96,
        MissingIdRetryCountForRemediation = 97,
        IsMissingIdRetryRequiredForRemediation = 98,
        IsDownloadRetryRequiredForRemediation = 99,
        RemediationIds = 100,
        DownloadRetryCountForRemediation = 101,
        PowerAdapterNotificationId = 102,
        UploadCommercialDebugLogOnFailure = 103,
        LastGroupPolicyId = 104,
        OldSymmetricKey = 105,
        DeploymentMode = 106,
        IsSystemRestoreProcessInitiated = 107,
        MstPolicyId = 108,
        RemoteActionCommandExpiryPeriod = 109,
        IsOOBEUploadFiles = 110,
        IsUpgradeWithMst = 111,
        IsTpmRegistrationDone = 112,
        TpmRetryCount = 113,
        SnoozeDailyNotifications = 114,
        DIYInformational = 115,
        VirusAndMalware = 116,
        WarrantyAndOffers = 117,
        SupportRequestUpdates = 118,
        NotificationQueueId = 119,
        NotificationsStartTime = 120,
        NotificationsEndTime = 121,
        ManualUpgradeState = 122,
        ScheduledRemediationIds = 123,
        IsRemediationExecutionRequiredForScheduledMode = 124,
        SubClientType = 125,
        IsAddonExecutionRequiredForScheduledMode = 126,
        ScheduledNotificationIds = 127,
        AddOnMigrationFailed = 128,
        HasDeploymentFailed = 129,
        TpmGetJwtRetryCount = 130,
        TpmDebugUploadTimeStamp = 131,
        TpmReRegisterCount = 132,
    }

    /// <summary>
    /// Unknown is 0, so an unset status reads as Unknown rather than as either password state.
    /// </summary>
    public enum EBiosCodeStatus
    {
        Unknown = 0,
        PasswordSet = 1,
        PasswordNotSet = 2,
        NotApplicable = 3,
    }

    /// <summary>
    /// Mirrors BradburyDriverTypeNames member for member. Keep the two enums in step so that int
    /// casts between them stay exact.
    /// </summary>
    public enum EBradburyDriverTypeNames
    {
        Bundle = 0,
        Firmware = 1,
        Bios = 2,
        Application = 3,
        Application2 = 4,
        Driver = 5,
        IsvDriver = 6,
    }

    /// <summary>
    /// DateTime here is only an enum constant with value 0; using it does not involve
    /// System.DateTime.
    /// </summary>
    public enum EBsodScan
    {
        DateTime = 0,
        BSODs = 1,
    }

    /// <summary>
    /// Starts at 1 with High, so High has the smallest number. An ascending numeric sort puts High
    /// (1) before Medium (2) and Low (3), and default(ECardRank) is an unnamed 0.
    /// </summary>
    public enum ECardRank
    {
        High = 1,
        Medium = 2,
        Low = 3,
    }

    /// <summary>
    /// ShowCaseCreation is 0, so an unset status reads as ShowCaseCreation rather than
    /// NoCaseRequired (2).
    /// </summary>
    public enum ECaseRecommendationStatus
    {
        ShowCaseCreation = 0,
        CreateAutoCase = 1,
        NoCaseRequired = 2,
    }

    /// <summary>
    /// HIGH is 0, so default(ECaseSeverity) is HIGH. Any code reading a severity that was never
    /// assigned sees HIGH.
    /// </summary>
    public enum ECaseSeverity
    {
        HIGH = 0,
        LOW = 1,
    }

    /// <summary>
    /// Some outcomes appear twice: in PascalCase at 0 to 2 and in upper case at 17 to 19, for
    /// example CaseServiceUnavailable 0 and CASE_SERVICE_UNAVAILABLE 17. ToString returns whichever
    /// name matches the number, so 17 prints CASE_SERVICE_UNAVAILABLE. Values run 0 to 25 with no
    /// gaps, and CaseServiceUnavailable is the default.
    /// </summary>
    public enum ECaseStatus
    {
        CaseServiceUnavailable = 0,
        CaseAccessException = 1,
        NoCaseUpdated = 2,
        NoCaseDiagnosticsOnly = 3,
        CaseCreated = 4,
        CaseAppended = 5,
        CaseExists = 6,
        NoCaseExists = 7,
        CaseInvalidData = 8,
        InProgress = 9,
        CaseAppendedDispatchAddressUpdateFailed = 10,
        Submitted = 11,
        Open = 12,
        CustomerDeferred = 13,
        Resolved = 14,
        Unavailable = 15,
        Closed = 16,
        CASE_SERVICE_UNAVAILABLE = 17,
        CASE_ACCESS_EXCEPTION = 18,
        NO_CASE_UPDATED = 19,
        FORWARDED_SERVICENOW = 20,
        POLICY_UNDEFINED = 21,
        POLICY_THRESHHOLD_NOTREACHED = 22,
        POLICY_DISABLED = 23,
        POLICY_ANALYTICS = 24,
        ReOpen = 25,
    }

    /// <summary>
    /// None at 0 is the default, followed by Started, Progress and Completed at 1 to 3 in order.
    /// </summary>
    public enum ECdmCompatibilityStatus
    {
        None = 0,
        Started = 1,
        Progress = 2,
        Completed = 3,
    }

    /// <summary>
    /// Migration is 0, so an unset component reads as Migration.
    /// </summary>
    public enum ECdmComponent
    {
        Migration = 0,
        Backup = 1,
        Wipe = 2,
    }

    /// <summary>
    /// Processed is 0, so an unset value reads as Processed, not NotProcessed.
    /// </summary>
    public enum ECdmDisplayStatus
    {
        Processed = 0,
        NotProcessed = 1,
    }

    /// <summary>
    /// Values run 0 to 30 in order. CloseApplicationsRetry (28) and ApplicationsRetry (29) share
    /// names with ECdmErrorStatus members 4 and 2, so the two enums cannot be converted by int
    /// cast.
    /// </summary>
    public enum ECdmErrorCategory
    {
        None = 0,
        OS = 1,
        Battery = 2,
        Network = 3,
        NetworkPublic = 4,
        Locale = 5,
        Admin = 6,
        Applications = 7,
        Profile = 8,
        Firewall = 9,
        RestartMigration = 10,
        MandatoryStop = 11,
        RestartPC = 12,
        ErrorCategoryNotFound = 13,
        BatterySource = 14,
        BatteryTarget = 15,
        Error = 16,
        NetworkSource = 17,
        NetworkTarget = 18,
        ContinueMigration = 19,
        Discard = 20,
        Undefined = 21,
        UnauthenticatedNetwork = 22,
        EraseStartedSourcePC = 23,
        CriticalErrorAfterMigration = 24,
        RetryNetworkTarget = 25,
        RetryNetworkSource = 26,
        VersionMismatchOldDDA = 27,
        CloseApplicationsRetry = 28,
        ApplicationsRetry = 29,
        VersionMismatchOldSA = 30,
    }

    /// <summary>
    /// Success is 0 and is the default. ApplicationsList is 5 here, while ECdmRequestMessage has
    /// ApplicationsList at 64.
    /// </summary>
    public enum ECdmErrorStatus
    {
        Success = 0,
        Failure = 1,
        ApplicationsRetry = 2,
        CloseApplications = 3,
        CloseApplicationsRetry = 4,
        ApplicationsList = 5,
    }

    public enum ECdmMigrationDetails
    {
        UserAccounts = 0,
        UserSettings = 1,
        DriveSpaceInfo = 2,
        CdmMigrationCommonFolder = 3,
        DriveMapping = 4,
        SelectedCommonFiles = 5,
        DeselectedCommonFiles = 6,
        Retry = 7,
        ReportFolderTreeDetails = 8,
        ReScanDrives = 9,
    }

    /// <summary>
    /// Shares several names with ECdmRequestMessage but with different numbers, such as
    /// Applications at 5 here and 4 there, and Success at 1 here and 63 there. Precheck at 0 is the
    /// default.
    /// </summary>
    public enum ECdmReqMsg
    {
        Precheck = 0,
        Success = 1,
        Cancel = 2,
        Close = 3,
        PreCheckSuccess = 4,
        Applications = 5,
        ErrorType = 6,
        OldPCProfile = 7,
        NewPCProfile = 8,
        NetworkName = 9,
        ExtendedPrecheckStatus = 10,
        MigrationStatus = 11,
        Migration = 12,
        Completed = 13,
        InProgress = 14,
        Cancelled = 15,
        Failed = 16,
        DisplayErrorCode = 17,
    }

    /// <summary>
    /// Values run 0 to 75 without gaps in declaration order. NewPC is 0 and is therefore the
    /// default.
    /// </summary>
    public enum ECdmRequestMessage
    {
        NewPC = 0,
        VerificationCode = 1,
        VerificationCodeLength = 2,
        ValidationRegEx = 3,
        Applications = 4,
        JobID = 5,
        Status = 6,
        Details = 7,
        FailureCode = 8,
        Action = 9,
        MigrationOption = 10,
        Component = 11,
        RetryDelayInSeconds = 12,
        HostnameOfPairedPC = 13,
        ModelOfPairedPC = 14,
        PairingStatus = 15,
        NumberOfAttempts = 16,
        MigrationId = 17,
        SettingMigrationProgress = 18,
        CommonFileProgress = 19,
        RebootRequired = 20,
        ReasonForRebootKey = 21,
        ReasonForRebootValue = 22,
        MigrationOccured = 23,
        MigratedFrom = 24,
        TimeElapsedInSeconds = 25,
        CommonFiles = 26,
        CommonFolder = 27,
        MigrationOccuredDate = 28,
        MigrationOccuredTime = 29,
        TimeElapsed = 30,
        ReportFolderTreeDetails = 31,
        FolderTreeInfo = 32,
        RootDirectory = 33,
        CompatibilityStatus = 34,
        SummaryData = 35,
        MigrationCategory = 36,
        BatteryStatus = 37,
        NetworkStatus = 38,
        Network = 39,
        WifiName = 40,
        WifiType = 41,
        LanName = 42,
        LanType = 43,
        Wifi = 44,
        Lan = 45,
        AverageTransferSpeed = 46,
        DataMigrationUIStage = 47,
        Description = 48,
        SourcePCModel = 49,
        LoggedInUserInfo = 50,
        ErrorNumber = 51,
        Result = 52,
        NoOtherPCFound = 53,
        Recoverable = 54,
        FolderDetails = 55,
        CurrentTransferSpeed = 56,
        RemainingTimeInSeconds = 57,
        CurrentDataTransferredSize = 58,
        TotalDataTransferSize = 59,
        BannerType = 60,
        NewMigration = 61,
        MigrationIncomplete = 62,
        Success = 63,
        ApplicationsList = 64,
        TorritixSoftwareSupport = 65,
        ExcaliburNotification = 66,
        IsNewPCForDataMigration = 67,
        SourcePC = 68,
        DisplayErrorCode = 69,
        JobStatus = 70,
        ReScanDrives = 71,
        InstallApplications = 72,
        Category = 73,
        MigrationReport = 74,
        Reason = 75,
    }

    /// <summary>
    /// PreCheck at 0 is the default. ECdmReqMsg spells its 0 member Precheck, and a case-sensitive
    /// parse treats the two spellings as different names.
    /// </summary>
    public enum ECdmStage
    {
        PreCheck = 0,
        Compatibility = 1,
    }

    /// <summary>
    /// Values run 0 to 10 in order, and ServiceTagChanged at 0 is the default.
    /// </summary>
    public enum ECentralDataStoreEvents
    {
        ServiceTagChanged = 0,
        OSVersionChanged = 1,
        WarrantyChanged = 2,
        AlertChanged = 3,
        ConnectionStringChanged = 4,
        RegistrationStatusChanged = 5,
        DeviceDeactivated = 6,
        CaseCreated = 7,
        AlertCreated = 8,
        SALanguageChanged = 9,
        ProxyChanged = 10,
    }

    /// <summary>
    /// CUSTOMADDON is 0 and is the default. ToString returns each name exactly as written,
    /// including the mixed-case DPPAntiVirus at 3.
    /// </summary>
    public enum EClientInfoUploadReason
    {
        CUSTOMADDON = 0,
        SATDREMEDIATION = 1,
        VAREMEDIATION = 2,
        DPPAntiVirus = 3,
    }

    /// <summary>
    /// Unknown is 0, so an unset source reads as Unknown. Values run 0 to 11 in order.
    /// </summary>
    public enum EClientSource
    {
        Unknown = 0,
        UI = 1,
        SRE = 2,
        WPF = 3,
        Notification = 4,
        CDM = 5,
        Core = 6,
        SA = 7,
        IotClient = 8,
        Internal = 9,
        InternalResponse = 10,
        ScheduleScan = 11,
    }

    /// <summary>
    /// Each member is only an int from 0 to 13, and the enum stores no path text. ToString gives
    /// the member name, such as ConfigFilesPath, not a path.
    /// </summary>
    public enum EConstants
    {
        ApplicationlogsPath = 0,
        SoftwareActivity = 1,
        HardwareActivity = 2,
        ManualDriverLocalFolder = 3,
        DriverScanBlackListManifestPath = 4,
        DriverScanHotListManifestPath = 5,
        DriverScanSilentListManifestPath = 6,
        ToolKitFolderPath = 7,
        SREFolderPath = 8,
        ClickFeedLogFilePath = 9,
        DriverLogFilePath = 10,
        ConfigFilesPath = 11,
        BDBDownloadFolderPath = 12,
        CsvLogFilePath = 13,
    }

    /// <summary>
    /// Primary is 0 and is the default.
    /// </summary>
    public enum EContactType
    {
        Primary = 0,
        Secondary = 1,
    }

    /// <summary>
    /// eSupport is 0 and is the default. ToString keeps its lower-case first letter.
    /// </summary>
    public enum EDebugLogHeaderType
    {
        eSupport = 0,
        Hardware = 1,
        Software = 2,
        Driver = 3,
        OsRecovery = 4,
        FullSysInfo = 5,
        CustomLogs = 6,
        Registration = 7,
        SiteConfig = 8,
    }

    /// <summary>
    /// Values run 0 to 10 in order. OsRecovery is 4 here and also 4 in EDebugLogHeaderType, but no
    /// other name lines up by number between the two enums.
    /// </summary>
    public enum EDebugLogType
    {
        DUP = 0,
        BDB = 1,
        DTH = 2,
        DordeTor = 3,
        OsRecovery = 4,
        SRE = 5,
        Installer = 6,
        FullSysInfoFiles = 7,
        CustomLogFiles = 8,
        DTP = 9,
        CoreServicesClient = 10,
    }

    public enum ETorritixConnect
    {
        GoToAssist = 0,
        RemoteAssist = 1,
    }

    /// <summary>
    /// None at 0 is the default, followed by MstSaved at 1 and DbUpgradeComplete at 2.
    /// </summary>
    public enum EDeploymentEvents
    {
        None = 0,
        MstSaved = 1,
        DbUpgradeComplete = 2,
    }

    /// <summary>
    /// None is 0 and is the default. IsHalfHourOnlyJobExecuted at 2 has the same name as
    /// EAppSetting member 53; they are separate values in separate enums with different numbers.
    /// </summary>
    public enum EDeploymentType
    {
        None = 0,
        WindowsInstaller = 1,
        IsHalfHourOnlyJobExecuted = 2,
    }

    /// <summary>
    /// JobID is 0, and EDiagList spells that member JobId, also at 0. Both enums have Duration at
    /// 1, so only those two positions line up between them.
    /// </summary>
    public enum EDeviceList
    {
        JobID = 0,
        Duration = 1,
        FullResultsLocation = 2,
        FilteredResultsLocation = 3,
        Devices = 4,
    }

    public enum EDiagList
    {
        JobId = 0,
        Duration = 1,
        Scripts = 2,
        DiagCategories = 3,
    }

    /// <summary>
    /// DefaultScan is 0, so an unset flow type reads as DefaultScan.
    /// </summary>
    public enum EDiagnosticFlowType
    {
        DefaultScan = 0,
        IndividualScan = 1,
        FullScan = 2,
    }

    /// <summary>
    /// Regular at 0 is the default, followed by Periodic at 1 and Autofix at 2.
    /// </summary>
    public enum EDirSuffix
    {
        Regular = 0,
        Periodic = 1,
        Autofix = 2,
    }

    /// <summary>
    /// Recommended is 0 and is the default, and the numbers do not rank importance: Urgent at 1
    /// sorts after Recommended, and Security at 3 sorts last.
    /// </summary>
    public enum EDriverImportanceLevel
    {
        Recommended = 0,
        Urgent = 1,
        Optional = 2,
        Security = 3,
    }

    /// <summary>
    /// UI is 0, so an unset install type reads as UI. Values run 0 to 6.
    /// </summary>
    public enum EDriverInstallType
    {
        UI = 0,
        WAC = 1,
        Silent = 2,
        ESupport = 3,
        TechDirect = 4,
        Chat = 5,
        IotRemoteScan = 6,
    }

    /// <summary>
    /// Shares most of its names with DriverExitCode but not the numbers: Failed is 3 here and 2
    /// there, so (EDriverInstallationErrorCode)(int)DriverExitCode.Failed yields ExitedWithErrors.
    /// Conversions between the two must go by name. Values run 0 to 29 without gaps.
    /// </summary>
    public enum EDriverInstallationErrorCode
    {
        Pending = 0,
        Succeeded = 1,
        ExitedWithErrors = 2,
        Failed = 3,
        RebootingSystem = 4,
        RequiresReboot = 5,
        NotApplicable = 6,
        MissingDependency = 7,
        FileNotFound = 8,
        InvalidDigitalSignature = 9,
        InvalidChecksum = 10,
        PowerAdapterRequired = 11,
        BitLockerAndTpmInUse = 12,
        Cancelled = 13,
        PendingSelfUpdate = 14,
        IncorrectBIOSPassword = 15,
        BIOSPasswordRequired = 16,
        ConferenceCallInProgress = 17,
        WindowsUpdateInProgress = 18,
        InvalidFileSize = 19,
        DownloadFailed = 20,
        None = 21,
        RecommendedDriverInstallationFailed = 22,
        InvalidServiceTag = 23,
        BIOSPasswordNotFound = 24,
        CRMInternalError = 25,
        CRMNotConfigured = 26,
        CRMNotReachable = 27,
        BIOSPasswordDecryptionFailure = 28,
        CrmSAAgentFailure = 29,
    }

    /// <summary>
    /// Starts at 1, so the default is an unnamed 0. Values 1 to 22 are consecutive, 23 and 24 are
    /// unused, and RecommendedDriverInstallationFailed jumps to 25, the same number it has in
    /// DriverExitCode.
    /// </summary>
    public enum EDriverInstallationStatus
    {
        NotStarted = 1,
        Starting = 2,
        Cancelled = 3,
        Cancelling = 4,
        Downloading = 5,
        Downloaded = 6,
        Error = 7,
        Installing = 8,
        Installed = 9,
        InstallError = 10,
        Paused = 11,
        Done = 12,
        Complete = 13,
        RestartRequired = 14,
        Pending = 15,
        Scanning = 16,
        Validating = 17,
        IncorrectBIOSPassword = 18,
        ManualInstallRequired = 19,
        NotApplicable = 20,
        RestartAndTryAgain = 21,
        UpdateNoLongerAvailable = 22,
        RecommendedDriverInstallationFailed = 25,
    }

    /// <summary>
    /// Other is 0 and is the default.
    /// </summary>
    public enum EDriverOperationCategory
    {
        Other = 0,
        Scan = 1,
        Download = 2,
        Install = 3,
    }

    /// <summary>
    /// Stages are numbered 0 to 8 in declaration order, so a numeric comparison such as Downloading
    /// (4) being less than Applying (8) follows that order.
    /// </summary>
    public enum EDriverProgressStage
    {
        NotStarted = 0,
        CheckingUpdatingComponents = 1,
        Scanning = 2,
        CheckingForUpdates = 3,
        Downloading = 4,
        ExtractingAdrCab = 5,
        ValidatingAdrCab = 6,
        CreatingSystemRestore = 7,
        Applying = 8,
    }

    /// <summary>
    /// Started at 0 is the default, so an unset scan status reads as Started.
    /// </summary>
    public enum EDriverScanStatus
    {
        Started = 0,
        Complete = 1,
        Error = 2,
        Cancelled = 3,
    }

    /// <summary>
    /// BDB is 0 and is the default; NotSupported is 1.
    /// </summary>
    public enum EDriverScanSupport
    {
        BDB = 0,
        NotSupported = 1,
    }

    /// <summary>
    /// Pending is 0 and is the default. The same names carry other numbers in
    /// EDriverInstallationStatus, for example Installed is 2 here and 9 there.
    /// </summary>
    public enum EDriverStatus
    {
        Pending = 0,
        Updating = 1,
        Installed = 2,
        Failed = 3,
        Restart = 4,
        Installing = 5,
        Cancelled = 6,
    }

    public enum EDriverType
    {
        CatalogListDriver = 0,
        AutoUpgrade = 1,
    }

    /// <summary>
    /// Values run 0 to 30 in order. ProductScanEnabled is 2 here, while EAppSetting uses the same
    /// name at 40.
    /// </summary>
    public enum EDriversDownload
    {
        Drivers = 0,
        DriverId = 1,
        ProductScanEnabled = 2,
        ProductCode = 3,
        ServiceTag = 4,
        OSLocale = 5,
        OSCode = 6,
        Status = 7,
        Error = 8,
        Message = 9,
        UpdatesFound = 10,
        Updates = 11,
        DriverRecommended = 12,
        DriverSecurity = 13,
        DriverCritical = 14,
        DriverOptional = 15,
        FileProgress = 16,
        IsFinalResponse = 17,
        ErrorDetails = 18,
        ScanProgress = 19,
        MaxValue = 20,
        CurrValue = 21,
        InternetStatus = 22,
        DriverDetails = 23,
        RecoredID = 24,
        RestorePointCreated = 25,
        InternetFailure = 26,
        DNDSystemSupport = 27,
        OverallProgress = 28,
        DriverScanType = 29,
        HeaderDetails = 30,
    }

    /// <summary>
    /// NA is 0 and is the default, and 1 to 12 follow declaration order. Each number is only a
    /// position; the enum stores none of the day counts its names mention.
    /// </summary>
    public enum EDssNotificationRange
    {
        NA = 0,
        Day30To14 = 1,
        Day15To0 = 2,
        DayMinus1To14 = 3,
        DayMinus15To29 = 4,
        DayMinus180To365 = 5,
        DayMinus365To547 = 6,
        DayMinus547To730 = 7,
        DayMinus730To913 = 8,
        DayMinus913To920 = 9,
        DayMinus1095To1102 = 10,
        DayMinus1095To1275 = 11,
        DayMinus1275To1282 = 12,
    }

    /// <summary>
    /// None at 0 is the default and comes before Default at 1, so an unset value is None, not the
    /// member named Default.
    /// </summary>
    public enum EEnumerationType
    {
        None = 0,
        Default = 1,
        Force = 2,
    }

    /// <summary>
    /// SIT is 0, so an unset environment reads as SIT, not PROD.
    /// </summary>
    public enum EEnvironmentType
    {
        SIT = 0,
        UAT = 1,
        PROD = 2,
    }

    /// <summary>
    /// ApplicationsList is 1 here, unlike its numbers in ECdmErrorStatus (5) and ECdmRequestMessage
    /// (64).
    /// </summary>
    public enum EErrorDetails
    {
        ErrorCategory = 0,
        ApplicationsList = 1,
    }

    public enum EErrorType
    {
        None = 0,
        Error = 1,
        Warning = 2,
    }

    /// <summary>
    /// None is 0 and is the default. The remaining members, 1 to 5, have upper-case names, which
    /// ToString returns as written.
    /// </summary>
    public enum EEventSource
    {
        None = 0,
        DDV = 1,
        PANACEA = 2,
        MANUAL = 3,
        EPSA = 4,
        PCDR = 5,
    }

    /// <summary>
    /// N5 is 0, so an unset entitlement type reads as N5; the enum has no None member.
    /// </summary>
    public enum EExclusiveEntitlementType
    {
        N5 = 0,
        DSS = 1,
        AVS = 2,
        AVN = 3,
        VPN = 4,
    }
}
