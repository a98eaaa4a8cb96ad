namespace Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper
{
    using System;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using Torritix.DordeTor.Client.AutoUpdateUtilities;
    using Torritix.DordeTor.Client.DomainModel;
    using Torritix.DordeTor.Client.DownloadManager;
    using Torritix.DordeTor.Client.Logger;
    using Torritix.DordeTor.Client.RenvoVex.Utility;
    using Torritix.DordeTor.Client.Utilities;
    using Torritix.DordeTor.Client.Utilities.Contracts;
    using Unity;

    /// <summary>
    /// CheckforAutoUpdate Class with methods to check and process Auto Update
    /// </summary>
    public class CheckForAutoUpdate : ICheckForAutoUpdate
    {
        #region constants
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the renvovex package.
        /// </summary>
        /// <value>
        /// The renvovex package.
        /// </value>
        [Dependency]
        public IRenvoVexPackage RenvoVexPackage { get; set; }

        /// <summary>
        /// Gets or sets the auto update.
        /// </summary>
        /// <value>
        /// The auto update.
        /// </value>
        [Dependency]
        public IAutoUpdate AutoUpdate { get; set; }

        /// <summary>
        /// Gets or sets the auto update wrapper.
        /// </summary>
        /// <value>
        /// The auto update wrapper.
        /// </value>
        [Dependency]
        public IAutoUpdateWrapper AutoUpdateWrapper { get; set; }

        /// <summary>
        /// Gets or sets the registry utility.
        /// </summary>
        /// <value>
        /// The registry utility.
        /// </value>
        [Dependency]
        public IRegistryUtility RegistryUtility { get; set; }
        #endregion

        #region Functions

        /// <summary>
        /// Checks the catalog and downloads application if available.
        /// </summary>
        /// <returns>result : 1 if successfully installed</returns>
        public bool CheckAndDownloadDordeTor(string installedVersion)
        {
            bool result = false;

            try
            {
                string installedAgentVersion = RegistryUtility.GetPropertyValue(ERegistryKey.Version.ToString(), null);
                string projectType = RegistryUtility.GetPropertyValue(ERegistryKey.ProjectType.ToString(), null);
                // An empty or whitespace registry value falls back to the built-in project type
                // constant.
                if (string.IsNullOrWhiteSpace(projectType))
                {
                    Logger.Info("ProjectType is not found in Registry, hence reading from ProjectType.xml file.");
                    projectType = InstallerConstants.ProjectTypeVal.ToString();
                }
                Logger.Info("Checking for availability of any Higher Version; ProjectType " + projectType);
                // Each step depends on the one before: find a newer product, download it, check
                // its hash, then install. Any failure skips the rest and leaves result false.
                if (AutoUpdate.CheckAndGetAvailableProduct(installedVersion, projectType, installedAgentVersion))
                {
                    if (RenvoVexPackage.DownloadDordeTorAgent(AutoUpdateConstants.ProductToBeInstalled.DownloadPathURL))
                    {
                        if (RenvoVexPackage.ValidateDordeTorAgentFileHash())
                        {
                            // artf2149007 - Supports attribute for MSP installer - Start
                            result = RenvoVexPackage.InstallDordeTorApplication(false);
                            // artf2149007 - Supports attribute for MSP installer - End

                            // Feature : If downloaded Customer app is an MSP and fails to install due to base msi not being available OR low version of SADC installed.
                            // - follow below steps
                            // 1) Download customer MSI (if not downloaded) having corresponding version
                            // 2) Install via command line OR download enabler with customer app msi and then try installation
                            if (!result && AutoUpdateConstants.IsMspBeingDownloaded && AutoUpdateConstants.InstallErrorCode == 1603)
                            {
                                // The MSI fallback runs only for the Consumer project type,
                                // compared case-insensitively, and only after a failed MSP install
                                // with error code 1603.
                                if (string.Equals(projectType, EProjectType.Consumer.ToString(), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    bool downloadMsi = true;
                                    // Any .msi already in the temp folder counts, whatever its
                                    // name or version. If the folder is missing, GetFiles throws
                                    // and the outer catch returns false.
                                    if (Directory.GetFiles(DownloadManagerConstant.TemporaryDownloadPath, "*.msi").Length == 0)
                                    {
                                        Logger.Info("MSI to be downloaded as MSP installation requires the path of MSI");
                                        // The MSI address is the package address with its
                                        // extension swapped, e.g. ".../agent.msp" becomes
                                        // ".../agent.msi".
                                        downloadMsi = RenvoVexPackage.DownloadDordeTorAgent(Path.ChangeExtension(AutoUpdateConstants.ProductToBeInstalled.DownloadPathURL, ".msi"));
                                    }

                                    if (downloadMsi)
                                    {
                                        // The second install passes true, and its outcome replaces
                                        // the failed first attempt in result.
                                        result = RenvoVexPackage.InstallDordeTorApplication(true);
                                    }
                                    else
                                    {
                                        Logger.Error("Error occurred while downloading the MSI file to help with MSP installation");
                                    }
                                }
                            }
                        }
                        else
                        {
                            Logger.Error("Error occurred while downloading or validating the file");
                        }
                    }
                    else
                    {
                        Logger.Error("Error occurred while downloading or validating the file");
                    }
                }
                else
                {
                    Logger.Info("No Higher Version Available");
                }
            }
            catch (Exception ex)
            {
                result = false;
                Logger.Error("Some error occurred while processing catalog file " + ex.Message);
            }
            Logger.Info(string.Format("Auto Update Exiting with result : {0}", result));
            // True only when an install attempt succeeded; when no higher version is available,
            // the result is also false.
            return result;
        }

        /// <summary>
        /// Method to Download and DeCompress the Catalog file from FTP
        /// </summary>
        /// <param name="proxy"></param>
        /// <returns>
        /// flag"True" if success in Download and DeCompress the Catalog file from FTP Server
        /// else flag "false" 
        /// </returns>
        public bool DownloadCatalogFromFTP(WebProxy proxy)
        {
            try
            {
                Logger.Info("Downloading catalog from FTP");
                bool directoryResult = AutoUpdateWrapper.CheckandCreateDirectory(DownloadManagerConstant.TemporaryDownloadPath, true);
                // A temp folder that is a junction sets the exit code to error and stops before
                // any download; otherwise the exit code is left unchanged.
                bool isTempDirectoryJunctionType = DirectoryUtility.IsJunctionDirectry(DownloadManagerConstant.TemporaryDownloadPath);
                AutoUpdateConstants.ExitCodeReturned = isTempDirectoryJunctionType ? AutoUpdateConstants.ExitCode.error : AutoUpdateConstants.ExitCodeReturned;
                // Short-circuit order matters: the catalog is downloaded only if the folder exists
                // and is not a junction, and it is decompressed only if the download succeeded.
                return !isTempDirectoryJunctionType && directoryResult && AutoUpdate.DownloadCatalogFile(AutoUpdateConstants.FtpServerDownloadPath, EBaseLocation.Temp, AutoUpdateConstants.DownloadCatalogPartialPath, proxy)
                    &&
                    AutoUpdate.DeCompressCabFile(AutoUpdateConstants.LocalCatlogDownloadPath, DownloadManagerConstant.TemporaryDownloadPath);
            }
            catch (Exception ex)
            {
                // Exceptions also set the exit code to error, so callers that read
                // ExitCodeReturned see the failure as well as the false result.
                AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.error;
                Logger.Error("Exception occurred while Downloading catalog : " + ex.Message);
            }
            return false;
        }
        #endregion
    }
}
