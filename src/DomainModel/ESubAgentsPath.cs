/*
 * The members take the default values 0 through 9 in declared order, so inserting one shifts the
 * numbers of those after it.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Sub-agents whose log folder FolderPath.GetSubAgentsPath gives.
    /// </summary>
    public enum ESubAgentsPath
    {
        OsRecoverySubAgentLog,
        DordeTorSubAgent,
        HardwareDiagSubAgent,
        SoftwareSubAgent,
        DTPDataManager,
        DTPDiagnostics,
        DTPInstrumentation,
        DTPUserSessionAgent,
        BradburyAPISubAgent,
        CoreServicesClient
    }
}
