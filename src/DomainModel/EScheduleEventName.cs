namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EScheduleEventName
    {
        /// <summary>
        /// Implicit values from 0; members are not grouped by period, so keep new events at the
        /// end.
        /// </summary>
        DriversDownloadsScheduleScan,
        HardwareScheduleScan,
        SoftwareScheduleScan,
        OptimizeSystemNotificationJob,
        /// <summary>
        /// HalfHourOnlyJob and Halfhourjob are two distinct events despite the similar names.
        /// </summary>
        HalfHourOnlyJob,
        Halfhourjob,
        Onedayjob,
        FouteenDaysJob,
        Weeklyjob,
        WeeklyDiagsJob,
        MandatoryScanJob,
        /// <summary>
        /// The one-time variants are separate members from their recurring counterparts.
        /// </summary>
        DriversDownloadsOneTimeScheduleScan,
        HardwareOneTimeScheduleScan,
        SoftwareOneTimeScheduleScan,
        ScheduleScanRunAllJob,
        ScheduleScanRunAllOneTimeJob,
        HalfHourlyRegistrationRetry,
        HalfYearlyIdentityChangeKeyExchangeJob,
        HalfHourlyIdentityChangeKeyExchangeRetry,
        HalfHourlySiteConfigurationJob,
        HalfHourlyIotSiteConfigurationJob,
        HalfHourlyGroupPolicyWorkflowJob,
        HalfHourTpmRegistrationRetryJob,
        /// <summary>
        /// Retry for upload version if failed during heartbeat received.
        /// </summary>
        UploadVersionRetry,

        /// <summary>
        /// Retry for failed offline data downloads while in update preparation mode
        /// </summary>
        DdacDownloadRetryHalfHourlyJob,

        /// <summary>
        /// Retry for data sanitization every 4hrs
        /// </summary>
        DdacSanitizationFourHourlyJob,

        /// <summary>
        /// Data sanitization notification for 68hrs
        /// </summary>
        DdacSixtyEightHoursJob,

        /// <summary>
        /// Final data sanitization (72hrs)
        /// </summary>
        DdacSeventyTwoHoursFinalJob,
        /// <summary>
        /// Last member and undocumented.
        /// </summary>
        HalfHourSilentDriverScanOnCatalogChangeJob

    }
}
