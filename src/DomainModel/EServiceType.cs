namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// All SstSoftware Components
    /// </summary>
    // Always add new SSA enum datatypes at the end.
    public enum EServiceType
    {
        /// <summary>
        /// None - no service available
        /// </summary>
        None = 0,

        /// <summary>
        /// DCA service
        /// </summary>
        Controller = 1,

        /// <summary>
        /// TGW service
        /// </summary>
        CentralDataStore = 2,

        /// <summary>
        /// DISMO service e.g. pc scan/repair service
        /// </summary>
        SoftwareDiagnostics = 5,

        /// <summary>
        /// TorritixDS scheduler service e.g. diagnostics/ pcadvisor service schedule scan
        /// </summary>
        ScheduleScan = 6,

        /// <summary>
        /// UI Agent service
        /// </summary>
        UiAgent = 7,

        /// <summary>
        /// TorritixDS policy service. TAS server policy documents retrieval controlled by this service
        /// </summary>
        Policy = 8,
        /// <summary>
        /// DCA native notification service. DK descendant's notification services are part of this.
        /// </summary>
        Notifications = 9,
        /// <summary>
        /// CaseManagement.dll service e.g. create/cancel case service
        /// </summary>
        CaseManagement = 10,
        /// <summary>
        /// DCA Scheduler task service
        /// </summary>
        Scheduler = 11,
        /// <summary>
        /// Service registry - TGW service registers / unregisters DK descendant if installed / uninstalled.
        /// </summary>
        ServiceRegistry = 12,
        /// <summary>
        /// File Upload service.
        /// </summary>
        FileUpload = 13,
        
        /// <summary>
        /// Data Migration Service
        /// </summary>
        DataMigration = 15,

        /// <summary>
        /// BDB Service
        /// </summary>
        BDB = 16,

        /// <summary>
        /// Entitlement service
        /// </summary>
        Entitlement = 17,

        /// <summary>
        /// Registration service
        /// </summary>
        Registration = 18,

        /// <summary>
        /// Bootstrapper service
        /// </summary>
        BootStrapper = 19,

        /// <summary>
        /// MSP service
        /// </summary>
        ServiceMsp = 20,

        /// <summary>
        /// SRE Diagnostics Plugin
        /// </summary>
        SreDiagnostics = 21,

        /// <summary>
        /// Hardware Diagnostic Plugin
        /// </summary>
        HardwareDiagnostics = 22,

        /// <summary>
        /// MyAccount plugin
        /// </summary>
        MyAccount = 23,

        /// <summary>
        /// Driver Update plugin
        /// </summary>
        DriverUpdate = 24,

        /// <summary>
        /// Heartbeat plugin
        /// </summary>
        HeartBeat = 25,
		
        /// <summary>
        /// TechnicianToolkit service
        /// </summary>
        TechnicianToolkit = 26,

        /// <summary>
        /// OS Recovery Plugin
        /// </summary>
        OsRecovery = 27,

        /// <summary>
        /// eSupport Plugin
        /// </summary>
        Esupport = 28,

        /// <summary>
        /// IoT Remote Plugin
        /// </summary>
        IotRemoteActions = 29,

        /// <summary>
        /// Alert Management Plugin
        /// </summary>
        AlertManagement = 30,

        /// <summary>
        /// Members from SelfDiagnosis to DataSanitization have no summary; their values are
        /// explicit.
        /// </summary>
        SelfDiagnosis = 31,

        SiteConfiguration = 32,

        CrmHelper = 33,

        AppWire = 34,

        /// <summary>
        /// Values skip 3, 4 and 14, so the numbers cannot be used as array indexes.
        /// </summary>
        DataSanitization = 35,

        /// <summary>
        /// Plugin for Batch file remediation.
        /// </summary>
        DordeTorRemediation = 36,

        /// <summary>
        /// Plugin for TPM registration and authentication.
        /// </summary>
        TpmHelper = 37,

        /// <summary>
        /// Plugin for Shared
        /// </summary>
        Shared = 38,

        /// <summary>
        /// DordeTorUIService process launch as CSS
        /// </summary>
        CRMService = 50
    }
}
