/*
 * Prerequisite check results with explicit codes 1 to 17; no member is 0, so
 * default(EPrerequisiteType) matches none.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EPrerequisiteType
    {
        Success = 1,
        VersionMismatch = 2,
        NonAdminUser = 3,
        UIBusy = 4,
        NotificationDropDueToUnknownWarranty = 5,
        NotificationDropDueToSystemIdle = 6,
        SuppressRemoteScanNotification = 7, //UT
        SuppressRebootNotification = 8, //UT
        IsSystemRestartRequired = 9, // UT
        /// <summary>
        /// Success (1) and SuccessTd (10) are different values, so a check against one does not
        /// cover the other.
        /// </summary>
        SuccessTd = 10,//UT
        TdRemoteScanNotEnabled = 11,//UT
        TdAssetDeRegistered = 12,//UT
        TdCriticalAlertExist = 13,//UT
        PassiveMaintenanceSessionAlreadyRunning = 14,
        NotificationDisabledByUserFromWindows = 15,
        SystemInCustomCatalogMode = 16,
        TdCommandTimeOut = 17
    }
}
