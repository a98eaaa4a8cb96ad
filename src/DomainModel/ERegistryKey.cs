namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Supported Registry key
    /// </summary>
    // Always add new enum values at the end
    public enum ERegistryKey
    {
        /// <summary> 
        /// Indicates if the msp is installed
        /// </summary>
        MstPresent,
        /// <summary>
        /// Indicates if the client process has been verified as signed by Torritix
        /// </summary>
        IsClientProcessSignatureValidated,
        /// <summary>
        /// Value indicating if it is the first launch of ClientService
        /// </summary>
        FirstServiceStart,
        /// <summary>
        /// Client installation date and time
        /// </summary>
        InstallationDateTime,

        /// <summary>
        /// This registry value is queried in HeartBeat service during bootup of plugin to check if this is a upgrade
        /// </summary>
        IsUpgrade,

        /// <summary>
        /// This registry is to query whether EULA is accepted by user or not (in UI)
        /// </summary>
        IsEulaAccepted,

        /// <summary>
        /// Dordetor Client Installation Location
        /// </summary>
        InstallLocation,
        /// <summary>
        /// Client Version
        /// </summary>
        Version,
        /// <summary>
        /// Client Installation Type (Inbuilt or Full)
        /// </summary>
        Type,
        /// <summary>
        /// Project type 
        /// </summary>
        ProjectType,
        /// <summary>
        /// Source from which you wish to access client installer
        /// </summary>
        Source,
        /// <summary>
        /// Full Package Installation is successful only if this key is present
        /// </summary>
        FullPackageInstalled,
        /// <summary>
        /// Located in HKEY_LOCAL_MACHINE\SOFTWARE\Torritix\UpdateService\Service. This location is getting initialized by MSI host
        /// </summary>
        TempString,
        /// <summary>
        /// Located in HKEY_LOCAL_MACHINE\SOFTWARE\Torritix\UpdateService\Service. This location is getting initialized by MSI host
        /// </summary>
        TempIV
    }
}
