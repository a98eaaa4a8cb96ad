/*
 * Names scheduler jobs by implicit ordinal, from 0 for OsRecoveryBackUpJob through 33 for
 * IotOnNetworkConnectedChangeJob. Adding a member anywhere but the end shifts the values of those
 * after it.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EScheulerJobEventName
    {
        /// <summary>
        /// The six OsRecovery jobs hold values 0 to 5.
        /// </summary>
        OsRecoveryBackUpJob,
        OsRecoveryServiceStartJob,
        OsRecoveryDiskSpaceReducedJob,
        OsRecoveryDiskSpaceIncreasedJob,
        OsRecoveryFreeSpaceMonthlyJob,
        OsRecoverySuccessStartJob,
        DoAnonymousReg,
        MigrationRemindMeLater,
        OneHourNotificationJob,
        EraseRemindLaterClicked,
        PushSixhourNotificationsJob,
        Push24hourNotificatonsJob,
        PushSystemUnlockNotificatonsJob,
        PushSystemAcceptsNotIdleNotificationsJob,
        PushNetworkConnectedNotificationJobForAddon,
        ThirtyMinsNotificationJob,
        PushMissingNotificationJobForAddon,
        ThirtyDaysNotificatonsJob,
        OneHourFreshInstallNotificationJob,
        RemoveIotRequestId,
        /// <summary>
        /// Remediation-named jobs take values 20 to 24, with OneHourFreshRemediationRetryJob apart
        /// at 31.
        /// </summary>
        ThirtyMinsRemediationJob,
        PushMissingIdJobForRemediation,
        PushNetworkConnectedJobForRemediation,
        ThirtyDaysRemediationJob,
        HalfHourlyRemediationResponseJob,
        /// <summary>
        /// The OOBE jobs are not adjacent: OOBEActionJob is 25 and OOBEWeeklyJob is 28.
        /// </summary>
        OOBEActionJob,
        RetryAssetDetails,
        ThirtyMinsPowerAdapterNotificationJob,
        OOBEWeeklyJob,
        PushUserLoggedInNotification, //This job is used to ensure the Notifications are pushed at predefined times if SA was running when the user logged in.
        LaunchMigrationUI,
        OneHourFreshRemediationRetryJob,
        OneHourFreshAddonRetryJob,
        IotOnNetworkConnectedChangeJob
    }
}
