namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Enumerations for different pages
    /// </summary>
    public enum EPage
    {
        /// <summary>
        /// Implicit values from 0; scanerroroccurred keeps its lower-case name, so string
        /// comparisons against it are case-sensitive.
        /// </summary>
        Home,
        Issue,
        Summary,
        TroubleShoot,
        ManualCase,
        ActivateUI,
        scanerroroccurred
    }
}
