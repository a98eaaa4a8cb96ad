namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Types of Dordetor Shortcut
    /// </summary>
    public enum EShortcutType
    {
        /// <summary>
        /// Desktop is 0 and is the default shortcut type.
        /// </summary>
        Desktop,
        Custom,

        /// <summary>
        /// SARCS
        /// </summary>
        CoreServicesClient
    }
}
