/*
 * Runs the pre-install checks and drives agent installation through the injected IInstaller,
 * reporting each outcome through the shared static ExitCodeReturned and two static events.
 * PrerequisiteCheck combines the platform, free-space and existing-product checks, and each
 * failing check sets its own exit code. InstallProduct calls InstallDordeTorAgent once. If no full
 * version is installed after that, it raises OnMSPDownload and calls it a second time, and a
 * successful run is followed by a patch pass. At the end, temp files are deleted unless an MSP
 * download is in progress and the exit code is neither success nor higher-version-not-available.
 */
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Microsoft.Win32;
using System;
using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;
using static System.Math;

namespace Torritix.DordeTor.Client.RenvoVex
{
    public class InstallDordeTor
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(InstallDordeTor));
        private readonly IInstaller _installer;
        private readonly IInstallerUtility _installerUtility;
        private readonly IRegistryUtility _registryUtility;
        public delegate void DownloadStatus();
        /// <summary>
        /// Static, so subscribers hear failures from every instance. It is raised on each failure
        /// path of InstallProduct, including the higher-version-not-available case that is only
        /// logged at info level.
        /// </summary>
        public static event DownloadStatus OnFailure;
        public delegate void OnMSPDownloadStart();
        /// <summary>
        /// Raised just before the second InstallDordeTorAgent call, when the first call left no
        /// full version installed.
        /// </summary>
        public static event OnMSPDownloadStart OnMSPDownload;
        public InstallDordeTor(IInstaller installer, IInstallerUtility installerUtility, IRegistryUtility registryUtility)
        {
            _installer = installer;
            _installerUtility = installerUtility;
            _registryUtility = registryUtility;
        }

        public bool PrerequisiteCheck()
        {
            bool isSuccess = true;
            try
            {
                // Short-circuit order matters: a platform failure skips the space and product
                // checks, so ExitCodeReturned holds the code of the first check that failed. The
                // existing-product check runs only when platform and space pass.
                if (!IsPlatformCompatibile() || !IsSpaceAvailabile() || IsCommercialInstalled())
                {
                    isSuccess = false;
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                // Overwrites any exit code a check set before it threw.
                ExitCodeReturned = ExitCode.error;
                Logger.Error("An error occured while performing PreRequisite Check: " + ex.ToString());
            }
            return isSuccess;
        }

        public void InstallProduct()
        {
            try
            {
                if (_installer.InstallDordeTorAgent())
                {                    
                    // Decides whether the first pass left a full version in place or a second pass
                    // is needed.
                    if (_installerUtility.CheckFullVersionInstalled())
                    {                       
                        Logger.Info("Full Package has been Installed");
                        CheckForPatchUpdates();
                    }
                    else
                    {
                        Logger.Info("MSP download triggered");
                        OnMSPDownload?.Invoke();
                        // The second pass reads the installed version again, so it starts from
                        // whatever the first pass left behind.
                        if (_installer.InstallDordeTorAgent())
                        {
                            CheckForPatchUpdates();
                        }
                        else
                        {
                            Logger.Info("MSP download/installation failed with return code: " + AutoUpdateConstants.ExitCodeReturned.ToString());
                            OnFailure?.Invoke();
                            return;
                        }
                    }
                }
                else
                {
                    if (ExitCodeReturned.Equals(ExitCode.DordeTorAgentHigherVersionNotAvailable))
                    {
                        Logger.Info("DordeTor download/installation terminated with return code: " + AutoUpdateConstants.ExitCodeReturned.ToString());
                    }
                    else
                    {
                    Logger.Error("DordeTor download/installation failed with return code: " + AutoUpdateConstants.ExitCodeReturned.ToString());
                    }
                    OnFailure?.Invoke();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("An error occured while performing InstallProduct: " + ex.ToString());
                ExitCodeReturned = ExitCode.error;
                OnFailure?.Invoke();
            }
            // Trace: if IsMspBeingDownloaded is false, the files are deleted. If it is true, they
            // are deleted only when the exit code is success or
            // DordeTorAgentHigherVersionNotAvailable, and are kept for any other code.
            if (!AutoUpdateConstants.IsMspBeingDownloaded || ExitCodeReturned.EqualsAny(ExitCode.success, ExitCode.DordeTorAgentHigherVersionNotAvailable))
            {
                AutoUpdate.DeleteTempFiles();
            }
        }

        private void CheckForPatchUpdates()
        {
            Logger.Info("DordeTor successfully installed... Checking for any Patch Updates");
            // Passing true skips the service restart handling in InstallDordeTorAgent. A failed
            // patch pass is not logged here and does not change InstallProduct's flow.
            if (_installer.InstallDordeTorAgent(true))
            {
                Logger.Info("DordeTor Patch Updates successfully installed");
            }
        }
        /// <summary>
        /// Checks four registry sources in order and stops at the first hit. Agent 1.5/1.6, the
        /// commercial or business-client key, or Type "commercial" set ExitCode.commercial, while a
        /// ProManage version sets ExitCode.promanage.
        /// </summary>
        private bool IsCommercialInstalled()
        {
            string agentRegistryPath = "SOFTWARE\\Torritix\\DordeTorAgent";
            string commercialRegistryPath = "SOFTWARE\\Torritix\\DordeTor";
            string businessClientRegistryPath = "SOFTWARE\\Torritix\\DordeTorBusinessClient";
            string proManageRegistryPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Torritix\\DordeTor ProManage";
            string version = string.Empty;

            version = _registryUtility.GetPropertyValue("Version", agentRegistryPath);
            if (!string.IsNullOrEmpty(version))
            {
                string majorMinorVersion = version.Substring(0, 3);
                if (majorMinorVersion == "1.5" || majorMinorVersion == "1.6")
                {
                    Logger.Error("DordeTor Commercial Installed on the box");
                    ExitCodeReturned = ExitCode.commercial;
                    return true;
                }
            }

            using RegistryKey commercialKey = _registryUtility.GetBaseRegistryValue().OpenSubKey(commercialRegistryPath);
            using RegistryKey businessClientKey = _registryUtility.GetBaseRegistryValue().OpenSubKey(businessClientRegistryPath);
            // The mere existence of either key counts; no value inside them is read.
            if (commercialKey != null || businessClientKey != null)
            {
                Logger.Error("DordeTor Commercial Installed on the box");
                ExitCodeReturned = ExitCode.commercial;
                return true;
            }

            // The comparison with "commercial" ignores case.
            if (_registryUtility.GetPropertyValue(ERegistryKey.Type.ToString(), null).EqualsIgnoreCase("commercial"))
            {
                Logger.Error("DordeTor Commercial Installed on the box");
                ExitCodeReturned = ExitCode.commercial;
                return true;
            }

            // Any non-empty version under this path counts, whatever its value.
            version = _registryUtility.GetPropertyValue("Version", proManageRegistryPath);
            if (!string.IsNullOrEmpty(version))
            {
                Logger.Error("DordeTor ProManage Installed on the box");
                ExitCodeReturned = ExitCode.promanage;
                return true;
            }
            return false;
        }

        private bool IsSpaceAvailabile()
        {
            bool isSuccess = true;
            double availableSpace = _installerUtility.AvailableFreeSpaceFormatted();
            int requiredSpace = 2 * 1024;

            // Both values are compared directly, so AvailableFreeSpaceFormatted must return the
            // same unit in which 2048 is meant.
            if (requiredSpace > availableSpace)
            {
                // Stores the shortfall for other code to read. For example, available 1500.4 gives
                // 2048 − 1500.4 = 547.6, which rounds to 548.
                InstallerConstants.ApproximateSpaceRequired = (int)Round(requiredSpace - availableSpace);

                Logger.Error("Required space for installation not available");
                ExitCodeReturned = ExitCode.space;
                isSuccess = false;
            }
            return isSuccess;
        }

        private bool IsPlatformCompatibile()
        {
            bool isSuccess = true;
            // Only reads a flag that is set elsewhere; no platform detection happens here.
            if (!InstallerConstants.IsProperPlatform)
            {
                isSuccess = false;
                ExitCodeReturned = ExitCode.platform;
                Logger.Error("Platform not supported");
            }
            return isSuccess;
        }

        /// <summary>
        /// Public and not part of PrerequisiteCheck, so callers must invoke it separately. On
        /// failure it sets ExitCode.os.
        /// </summary>
        public bool IsOSCompatibile()
        {
            bool isSuccess = true;
            if (!_installerUtility.CheckOSVersion())
            {
                isSuccess = false;
                ExitCodeReturned = ExitCode.os;
                Logger.Error("OS not compatible");
            }
            return isSuccess;
        }
    }
}
