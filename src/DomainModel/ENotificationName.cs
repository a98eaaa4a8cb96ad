/*
 * Names notification kinds with implicit ordinals from 0 (NA) to 62, so inserting or reordering
 * members shifts every later value. Most names also appear in EFeatureName, but a few, such as
 * BDBNotification, Win7SystemNotSupportedNotification and SystemRepairAvailableNotification, have
 * no counterpart there.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ENotificationName
    {
        /// <summary>
        /// NA is 0, the value of default(ENotificationName), so an unset field reads as NA rather
        /// than as a real notification.
        /// </summary>
        NA,
        /// <summary>
        /// Numbers do not line up with EFeatureName: HardwareFailureNotification is 1 here but 49
        /// there. Casting 1 across would give OutOfPlanConfiguration, while matching by name keeps
        /// the same notification.
        /// </summary>
        HardwareFailureNotification,
        SoftwareRemediationNotification,
        DriversUpdateNotification,
        MSPInstalledNotification,
        FullPackageInstalledRestartNotification,
        UpgradeErrorNotification,
        OptimizeSystemNotification,
        PUPNotification,
        CaseCreatedNotification,
        CaseStatusNotification,
        VirusNotification,
        LaunchReadyNotification,
        BDBNotification,
        BDBRebootNotification,
        WarrantyStatusNotification,
        WarrantyExpiredNotification,
        SetupMyPCNotification,
        RegistrationNotification,
        MigrationAssistRemindMeLaterNotification,
        Win7SystemNotSupportedNotification,
        DSSCleanFileNotification,
        DSSOptimizeNetworkNotification,
        DSSGVirusOrMalwareNotification,
        DSSCampaignNotification,
        OsRecoveryFreeSpaceNotification,
        OsRecoveryFirstBackUpNotification,
        OsRecoveryViewProgressNotification,
        OsRecoverySuccessfulInstallationNotification,
        OsRecoveryInstallNotification,
        OsRecoveryPresetupInterruptedNotification,
        OsRecoveryPartitionInProgressNotification,
        EraseRemindMeLaterNotification,
        SecurityNonEntitledNotification,
        SecurityScheduleScanNotification,
        SecurityActivateNotification,
        SystemRepairAvailableNotification,
        SlowPerformanceNotification,
        DSSEntitlementNotification,
        CDMEntitlementNotification,
        WarrantyChangedAposEntitlementNotification,
        RunAllScheduleScanNotification,
        MandatoryScheduleScanNotification,
        HardwareScheduleScanNotification,
        PassiveScanNotification,
        PassiveAcPowerRequiredNotification,
        PassiveSystemRestartRequiredNotification,
        PassiveUnableToCompleteInstallationNotification,
        PassiveScanInformativeNotification,
        SilentInstallRestartNowNotification,
        SprinklrReminderNotification,
        SprinklrRemoteActionNotification,
        DdacSanitizeNowNotification,
        DdacConfirmDataEraseNotification,
        DdacSixtyEightHourNotification,
        DdacSeventyTwoHourNotification,
        SystemRestoreDeferAcceptNotification,
        SystemRestoreRejectRunLaterNotification,
        SystemRestoreRejectAcceptNotification,
        SystemRestoreRestartNotification,
        IotRemoteActionNotification,
        OOBEActionCard,
        SacbDtcRemoteActionNotification
    }
}
