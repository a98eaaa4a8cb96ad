/*
 * Holds the process-wide state of the auto-update flow, along with the catalog file names and the
 * locations built from them. Other classes record failures in mutable statics such as
 * ExitCodeReturned and IsNoNetworkAvailable. ExitCodeReturned starts at error, so it reports error
 * until some code sets another value. Computed path properties combine FtpServerCatalogPath or
 * DownloadManagerConstant values on every read, so setting FtpServerCatalogPath redirects each
 * remote catalog location at once.
 */
namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    using Torritix.DordeTor.Client.DownloadManager;
    using System.IO;

    public static class AutoUpdateConstants
    {
        public static SoftwareBundleProduct ProductToBeInstalled { get; set; } = null;

        public static SoftwareBundleProduct[] productArray { get; set; } = null;

        public static bool IsMspBeingDownloaded { get; set; } = false;

        public static string DordeTorVersion { get; set; } = string.Empty;

        public static ExitCode ExitCodeReturned { get; set; } = ExitCode.error;

        public static int InstallErrorCode { get; set; } = 0;

        public static string DownloadApplicationPath { get; set; } = null;

        /// <summary>
        /// This boolean indicates that the network was unavailable during the auto update download.
        /// </summary>
        public static bool IsNoNetworkAvailable { get; set; } = false;

        /// <summary>
        /// Each of these getters is evaluated on every read, so a later change to
        /// FtpServerCatalogPath or TemporaryDownloadPath changes the result.
        /// </summary>
        public static string FtpServerDownloadPath { get { return Path.Combine(FtpServerCatalogPath, DordeTorAgentCatalogFile); } }

        public static string FtpServerCabDownloadPath { get { return Path.Combine(FtpServerCatalogPath, DordeTorDriverModelCatalogFile); } }

        public static string LocalCatlogDownloadPath { get { return Path.Combine(DownloadManagerConstant.TemporaryDownloadPath, DordeTorAgentCatalogFile); } }

        /// <summary>
        /// Relative path with no root: the per-process GUID segment followed by the catalog file
        /// name. By default, TemporaryDownloadPath ends with the same GUID.
        /// </summary>
        public static string DownloadCatalogPartialPath { get { return Path.Combine(DownloadManagerConstant.RandomGuidString, DordeTorAgentCatalogFile); } }

        public static string DordeTorAgentCatalogFile { get; } = "DORDETORAGENTCATALOG.CAB";

        public static string DordeTorDriverModelCatalogFile { get; } = "DordeTorDriverModel.cab";

        public const string SREHashCabFolderName = "HashDB";

        public const string SREHashCabFileName = "Index.cab";

        public static string FtpServerPath { get; } = "https://dl.vendor.example/";

        /// <summary>
        /// Static initializers run in textual order, so FtpServerPath, declared above, is already
        /// set when this value is built. Assigning this property changes every
        /// FtpServer*DownloadPath getter.
        /// </summary>
        public static string FtpServerCatalogPath { get; set; } = Path.Combine(FtpServerPath, "serviceability", "catalog");

        public const string DeploymentPackageManagerCabFileName = "DeploymentPackageManagerCatalog.cab";

        public static string ConfigurationFileName { get; set; } = "DordeTorAgentConfiguration.xml";

        /// <summary>
        /// Unlike LocalCatlogDownloadPath, this value is computed once at type initialization, so a
        /// later change to TemporaryDownloadPath does not move it unless this property is also set.
        /// </summary>
        public static string LocalCatlogExtractPath { get; set; } = Path.Combine(DownloadManagerConstant.TemporaryDownloadPath, "DordeTorAgentCatalog.xml");

        public static string DeploymentPackageManagerCabDownloadPath { get { return Path.Combine(FtpServerCatalogPath, DeploymentPackageManagerCabFileName); } }


        public const string DordeTorAddOnCab = "DordeTorAddOn_V4.cab";

        /// <summary>
        /// Gets the FTP address of DordeTor AddOn catalog file
        /// </summary>
        public static string FtpServerAddOnCabDownloadPath { get { return Path.Combine(FtpServerCatalogPath, DordeTorAddOnCab); } }


        public const string DordeTorRemediationCab = "DordeTorRemediation.cab";

        public static string FtpServerRemediationCabDownloadPath { get { return Path.Combine(FtpServerCatalogPath, DordeTorRemediationCab); } }

        /// <summary>
        /// Every member has an explicit value, so reordering members keeps the numbers stable.
        /// success is 0, and error (6) is the initial value of ExitCodeReturned.
        /// </summary>
        public enum ExitCode
        {
            success = 0,
            commercial = 1,
            framework = 2,
            space = 3,
            platform = 4,
            os = 5,
            error = 6,
            cancel = 7,
            DordeTorAgentHigherVersionNotAvailable = 8,
            instanceRunning = 9,
            privacySettingsNotAccepted = 10,
            frameworkRestart = 11,
            nonetworkavailable = 12,
            cabdownloadFailed = 13,
            cabvalidationfailed = 14,
            msidownloadfailed = 15,
            msivalidationfailed = 16,
            msihashvalidationfailed = 17,
            msiinstallationfailed = 18,
            mspinstallationfailed = 19,
            frameworkdownloadfailed = 20,
            frameworkinstallationfailed = 21,
            directorycreationfailed = 22,
            cabdecompressionfailed = 23,
            uibusy = 24,
            adminaccessnotgranted = 25,
            mspdownloadfailed = 26,
            mspvalidationfailed = 27,
            msphashvalidationfailed = 28,
            frameworkvalidationfailed = 29,
            promanage = 30
        }

    }
}
