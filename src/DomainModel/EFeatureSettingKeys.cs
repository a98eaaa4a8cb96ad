namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// List of settings that supports values from site configuration service.
    /// </summary>
    public enum EFeatureSettingKeys
    {

        /// <summary>
        /// Keys are implicitly numbered from 0 in declaration order, so add new keys at the end
        /// only.
        /// </summary>
        ServiceTagRegularExpression,

        RangeMinimumValue,

        RangeMaximumValue,

        /// <summary>
        /// Number of days of click feeds to upload
        /// </summary>
        DDVArchiveDataNumberOfDays,

        ClickFeedPeriodicUploadInterval,

        RetryCountForPeriodicUpload,

        DotNetDownloadURL,

        RequiredDotNetVersion,

        SystemTermYears,

        /// <summary>
        /// Holds two address and TCP port pairs in one value, in the order given by the note.
        /// </summary>
        HashDBDetails, // Parameter-Ipaddress1, TCPPort1, Parameter-Ipaddress2, TCPPort2

        DriverUpdateBUid,

        FullSysInfoUploadDays,

        /// <summary>
        /// Out of plan configuration will be enabled for the corresponding lob if the system age <= value
        /// </summary>
        OutOfPlanConfigurationSystemAge,

        /// <summary>
        /// Value defines the action to be performed when Hardware failure is predicted
        /// </summary>
        TdRemoteAction,

        /// <summary>
        /// Pairs with the AlertDebugUpload and SysInfoDebugUpload feature flags in EFeatureName;
        /// this key only carries the setting value.
        /// </summary>
        AlertDebugUpload,

        SysInfoDebugUploadDays,

        /// <summary>
        /// Key Points:
        /// 1. Default is if flag is not present
        /// 2. Comma separated list of preference that's need to be set (must need to match the enum values)
        /// 3. EAutoInstallationComponentsSettingsValue
        /// </summary>
        AutoInstallationComponents,

        DataConsentNotifications,

        IotChannelsExpansion,

        CustomAddOnIOTPushTime,

        /// <summary>
        /// Specifies the expiry period for remote action commands
        /// </summary>
        RemoteActionCommandExpiryPeriod,

        TemporaryAdminSessionTimeout,

        IotCommandTimeOut,

        MandatoryScheduleScanTimeInterval,

        /// <summary>
        /// The trailing comma is allowed by C# and adds no member.
        /// </summary>
        IotFileCollectionCmdTimeOut,
    }
}
