namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// List of all open settings.
    /// </summary>
    public enum EOpenSettings
    {
        /// <summary>
        /// None is 0, meaning no settings page to open, and is the default.
        /// </summary>
        None,
        WindowsUpdate,
        SetupEmail,
        SetupPrinter,
        DesktopBackground,
        StoreSettings,
        InternetOptions
    }
}
