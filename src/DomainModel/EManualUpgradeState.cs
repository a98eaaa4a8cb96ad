namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Specifies the manual upgrade state of DordeTor
    /// </summary>
    public enum EManualUpgradeState
    {
        /// <summary>
        /// Upgrade has never been run or has been completed
        /// </summary>
        None,

        /// <summary>
        /// Manual upgrade is running
        /// </summary>
        ManualUpgradeStarted,

        /// <summary>
        /// Waiting for user to take some action to continue the upgrade
        /// </summary>
        ManualUpgradeInformUser
    }
}
