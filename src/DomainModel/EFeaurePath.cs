/*
 * Directory kinds numbered by position, 0 for ToolKit through 40 for HwScripts. Appending a member
 * keeps the existing values, while inserting one shifts every value after it.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Dordetor directory types
    /// </summary>
    public enum EFeaurePath
    {
        ToolKit,
        ToolKitLogs,
        CleanFiles,
        Hardware,
        Network,
        Performance,
        AV,
        DIY,
        SoftwareActivity,
        ClickFeedLogs,
        ClickFeeds,
        Driver,
        CDM,
        MicroSurvey,
        UICertificate,
        CDMCertificate,
        SRECertificate,
        Certificate,
        DownloadsAddons,
        DownloadInbuilt,
        ApplicationLogs,
        Disha,
        Reports,
        Config,
        /// <summary>
        /// AddOn (24) and InBuilt (25) are separate members from DownloadsAddons (18) and
        /// DownloadInbuilt (19), each with its own value.
        /// </summary>
        AddOn,
        InBuilt,
        OsRecoveryPlugin,
        SRE,
        SREHashDb,
        DriverModel,
        BDBDupLogs,
        FullSysInfo,
        Installer,
        Downloads,
        OsRecoveryLog,
        CustomCatalog,
        ESupport,
        Torritix,
        Ddac,
        Remediation,
        HwScripts
    }
}
