namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Supported argument that can pass through command line
    /// </summary>
    public enum EProcessArgument
    {
        /// <summary>
        /// No UI would be shown
        /// </summary>
        silent,
        /// <summary>
        /// DordeTor window will be displayed completely hidden
        /// </summary>
        silentwithui,
        /// <summary>
        /// Normal starr of application without any arguments
        /// </summary>
        noargument,
        /// <summary>
        /// Auto download during installation
        /// </summary>
        autoupdate,
        /// <summary>
        /// Launch UI irrespective of SetupMyPC flag
        /// </summary>
        showui,
        /// <summary>
        /// Launch DordeTor to open Support Request creation dialog
        /// </summary>
        esupport,
        /// <summary>
        /// Launches DordeTor Core services by restarting TorritixClientManagementSvc Service.
        /// </summary>
        restartservice
    }
}
