namespace Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using Torritix.DordeTor.Client.AutoUpdateUtilities;
    using Torritix.DordeTor.Client.DomainModel;
    using Torritix.DordeTor.Client.DownloadManager;
    using Torritix.DordeTor.Client.Logger;
    using Torritix.DordeTor.Client.RenvoVex.Utility;
    using Torritix.DordeTor.Client.SecurityHelper;
    using Torritix.DordeTor.Client.Utilities;
    using Torritix.DordeTor.Client.Utilities.Contracts;
    using Unity;
    using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;

    /// <summary>
    /// Downloads, checks and installs the agent package of the catalog, and the .NET desktop
    /// runtime it needs. Progress reaches the window only through the static events.
    /// </summary>
    public class RenvoVexPackage : IRenvoVexPackage
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(RenvoVexPackage));

        private const string MsiExec = "msiexec";

        private const string PreReqInstallerFileName = "PreReqInstaller.exe";

        /// <summary>
        /// ERROR_SUCCESS_REBOOT_REQUIRED: installed, and the machine must restart.
        /// </summary>
        private const int RestartRequiredExitCode = 3010;

        public delegate void OnDownloadProgress(int percentage);

        public delegate void OnDownloadStatus(bool isDownload);

        public delegate void OnInstallStatus(bool isSuccess);

        public static event OnDownloadProgress OnProgress;

        /// <summary>
        /// True when a package download starts, false when it has ended.
        /// </summary>
        public static event OnDownloadStatus OnDownload;

        public static event OnInstallStatus OnInstall;

        [Dependency]
        public IAutoUpdate AutoUpdate { get; set; }

        [Dependency]
        public IInstallerUtility InstallerUtility { get; set; }

        [Dependency]
        public ICertificateUtility CertificateUtility { get; set; }

        [Dependency]
        public IRegistryUtility RegistryUtility { get; set; }

        /// <summary>
        /// Downloads the package into the temp download folder and checks its signature; the
        /// package's path goes to DownloadApplicationPath.
        /// </summary>
        public bool DownloadDordeTorAgent(string downloadPathUrl)
        {
            bool isMsp = IsPatch(downloadPathUrl);
            Logger.Info("Downloading " + downloadPathUrl);
            OnDownload?.Invoke(true);
            bool isDownloaded = DownloadToTempFolder(downloadPathUrl, Path.GetFileName(new Uri(downloadPathUrl).LocalPath), out string downloadPath);
            if (isDownloaded)
            {
                OnProgress?.Invoke(100);
            }

            OnDownload?.Invoke(false);
            if (!isDownloaded)
            {
                ExitCodeReturned = isMsp ? ExitCode.mspdownloadfailed : ExitCode.msidownloadfailed;
                return false;
            }

            DownloadApplicationPath = downloadPath;
            if (!DownloadManagerUtility.ValidateDownloadedFile(CertificateUtility, null, downloadPath))
            {
                Logger.Error("The package's signature is not trusted: " + downloadPath);
                ExitCodeReturned = isMsp ? ExitCode.mspvalidationfailed : ExitCode.msivalidationfailed;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the downloaded package's SHA-256 hash with the catalog's.
        /// </summary>
        public bool ValidateDordeTorAgentFileHash()
        {
            string fileHash = AutoUpdate.GetFileHash();
            bool isValid = !string.IsNullOrEmpty(fileHash) && fileHash.EqualsIgnoreCase(ProductToBeInstalled?.Hash);
            if (!isValid)
            {
                Logger.Error("The package's hash does not match the catalog's");
                ExitCodeReturned = IsPatch(DownloadApplicationPath) ? ExitCode.msphashvalidationfailed : ExitCode.msihashvalidationfailed;
            }

            return isValid;
        }

        /// <summary>
        /// Runs Windows Installer on the package and keeps its exit code in InstallErrorCode.
        /// </summary>
        public bool InstallDordeTorApplication(bool msiAvailableForMsp)
        {
            bool isMsp = msiAvailableForMsp || IsPatch(DownloadApplicationPath);
            string arguments = msiAvailableForMsp
                ? $"/i \"{Directory.GetFiles(DownloadManagerConstant.TemporaryDownloadPath, "*.msi").First()}\" PATCH=\"{Directory.GetFiles(DownloadManagerConstant.TemporaryDownloadPath, "*.msp").First()}\""
                : $"{(isMsp ? "/p" : "/i")} \"{DownloadApplicationPath}\"";
            arguments += $" /qn {InstallerConstants.VariantKey}{InstallerConstants.ProjectTypeVal}";
            if (InstallerConstants.ProcessArgs == EProcessArgument.esupport)
            {
                arguments += " " + InstallerConstants.ESupportArgument;
            }

            int exitCode = InstallerUtility.StartProcess(MsiExec, arguments, true);
            InstallErrorCode = exitCode;
            bool isSuccess = exitCode == 0 || exitCode == RestartRequiredExitCode;
            ExitCodeReturned = isSuccess ? ExitCode.success : isMsp ? ExitCode.mspinstallationfailed : ExitCode.msiinstallationfailed;
            Logger.Info($"Installation ended with {exitCode}");
            OnInstall?.Invoke(isSuccess);
            return isSuccess;
        }

        /// <summary>
        /// When the catalog has a package to install, makes sure that the .NET desktop runtime it
        /// needs is there, installing it with the PreReqInstaller otherwise. With no package, the
        /// catalog check leaves its exit code (no higher version, or platform) and false.
        /// </summary>
        public bool CheckAndDownloadDotNetUtilities()
        {
            string installedVersion = RegistryUtility.GetPropertyValue(ERegistryKey.Version.ToString(), null);
            string projectType = RegistryUtility.GetPropertyValue(ERegistryKey.ProjectType.ToString(), null);
            if (!AutoUpdate.CheckAndGetAvailableProduct(string.IsNullOrEmpty(installedVersion) ? "0.0.0.0" : installedVersion, string.IsNullOrWhiteSpace(projectType) ? InstallerConstants.ProjectTypeVal.ToString() : projectType, installedVersion))
            {
                return false;
            }

            if (IsDesktopRuntimeInstalled())
            {
                InstallerConstants.IsFrameWorkInstalled = true;
                return true;
            }

            InstallerConstants.IsFrameWorkInstalled = false;
            if (!DownloadToTempFolder(Path.Combine(FtpServerCatalogPath, PreReqInstallerFileName), PreReqInstallerFileName, out string installerPath))
            {
                ExitCodeReturned = ExitCode.frameworkdownloadfailed;
                return false;
            }

            if (!DownloadManagerUtility.ValidateDownloadedFile(CertificateUtility, null, installerPath))
            {
                ExitCodeReturned = ExitCode.frameworkvalidationfailed;
                return false;
            }

            int exitCode = InstallerUtility.StartProcess(installerPath, string.Empty, true);
            Logger.Info($"PreReqInstaller ended with {exitCode}");
            if (exitCode == RestartRequiredExitCode)
            {
                InstallerConstants.IsRestartRequired = true;
            }
            else if (exitCode != 0)
            {
                InstallErrorCode = exitCode;
                ExitCodeReturned = ExitCode.frameworkinstallationfailed;
                return false;
            }

            InstallerConstants.IsFrameWorkInstalled = true;
            return true;
        }

        /// <summary>
        /// Downloads url with the user's proxy into the temp download folder, where path names the
        /// file.
        /// </summary>
        private bool DownloadToTempFolder(string url, string fileName, out string path)
        {
            string outputFile = Path.Combine(DownloadManagerConstant.RandomGuidString, fileName);
            DownloadManagerUtility.ValidateDownloadPath(EBaseLocation.Temp, outputFile, out path);
            return AutoUpdate.DownloadFile(url, outputFile, EBaseLocation.Temp, InstallerConstants.ManualProxy);
        }

        /// <summary>
        /// The installed runtimes are the value names of the desktop runtime's key.
        /// </summary>
        private bool IsDesktopRuntimeInstalled()
        {
            string registryPath = RuntimeInformation.OSArchitecture == Architecture.Arm64 ? InstallerConstants.DotNetDesktopArm64RegistryPath : InstallerConstants.DotNetDesktopRegistryPath;
            var requiredVersion = new Version(InstallerConstants.DotNetCoreVersionValue);
            using (RegistryKey key = RegistryUtility.GetBaseRegistryValue().OpenSubKey(registryPath))
            {
                return key != null && key.GetValueNames().Any(name => Version.TryParse(name, out Version version) && version >= requiredVersion);
            }
        }

        private static bool IsPatch(string path)
        {
            return Path.GetExtension(path).EqualsIgnoreCase(".msp");
        }
    }
}
