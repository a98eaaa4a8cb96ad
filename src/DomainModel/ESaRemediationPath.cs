namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// DordeTor file download path types.
    /// </summary>
    public enum ESaRemediationPath
    {
        /// <summary>
        /// file download path : GlobalSettings.Logs.DirectoryPath.SARemediationPluginLog
        /// </summary>
        PluginLog,

        /// <summary>
        /// file download path : DordeTorEnterpriseSettings.Logs.DirectoryPath.SARemediationDeployerLog
        /// </summary>
        DeployerLog,

        /// <summary>
        /// file download path : DordeTorEnterpriseSettings.DownloadDirectory.SARemediationSosInstallerToolLog
        /// </summary>
        SosInstallerToolLog
    }
}
