/*
 * Maps feature, sub-agent and remediation enum values to folder or executable paths by joining
 * fixed relative segments onto a base directory the caller supplies. The class keeps no state
 * beyond two fixed log prefixes. Apart from GetFullPath and the current-directory fallback for the
 * installer, it only combines strings and never checks that a folder exists. Each lookup returns
 * null for an enum value it does not list, so callers must handle null before using the path.
 */
using System;
using System.IO;

namespace Torritix.DordeTor.Client.DomainModel
{
    public static class FolderPath
    {
        /// <summary>
        /// SoftwareActivity
        /// </summary>
        private static string SoftwareActivity { get; set; } = Path.Combine("logs", "SoftwareActivity");

        /// <summary>
        /// HardwareActivity
        /// </summary>
        private static string HardwareActivity { get; set; } = Path.Combine("logs", "HardwareActivity");

        /// <summary>
        /// Get the folder path.
        /// </summary>
        /// <param name="featureName">Feature Name</param>
        /// <param name="programDataPath">path of ProgramData folder</param>
        /// <returns></returns>
        public static string GetFolderPath(EFeaurePath featureName,string programDataPath)
        {
            string path = null;

            switch (featureName)
            {
                case EFeaurePath.ToolKit:
                    path = Path.Combine(programDataPath, SoftwareActivity, "ToolKit");
                    break;

                case EFeaurePath.CleanFiles:
                    path = Path.Combine(programDataPath, SoftwareActivity, "CleanFiles");
                    break;

                case EFeaurePath.Hardware:
                    path = Path.Combine(programDataPath, HardwareActivity);
                    break;

                case EFeaurePath.Network:
                    path = Path.Combine(programDataPath, SoftwareActivity, "Network");
                    break;

                case EFeaurePath.Performance:
                    path = Path.Combine(programDataPath, SoftwareActivity, "Performance");
                    break;

                case EFeaurePath.AV:
                    path = Path.Combine(programDataPath, SoftwareActivity, "AV");
                    break;

                case EFeaurePath.DIY:
                    path = Path.Combine(programDataPath, SoftwareActivity, "DIY");
                    break;

                // The plain SoftwareActivity value returns the parent of all the software feature
                // folders above.
                case EFeaurePath.SoftwareActivity:
                    path = Path.Combine(programDataPath, SoftwareActivity);
                    break;

                case EFeaurePath.ClickFeedLogs:
                    // Click-stream, driver, survey and the later log folders are siblings of
                    // SoftwareActivity under logs, not inside it.
                    path = Path.Combine(programDataPath, "logs", "ClickStream");
                    break;

                case EFeaurePath.ClickFeeds:
                    path = Path.Combine(programDataPath, "ClickFeed");
                    break;

                case EFeaurePath.Driver:
                    path = Path.Combine(programDataPath, "logs", "Driver");
                    break;

                case EFeaurePath.MicroSurvey:
                    path = Path.Combine(programDataPath, "logs", "Survey");
                    break;

                case EFeaurePath.UICertificate:
                    path = Path.Combine(programDataPath, "Certificate", "UI");
                    break;

                case EFeaurePath.CDMCertificate:
                    path = Path.Combine(programDataPath, "Certificate", "CDM");
                    break;

                case EFeaurePath.SRECertificate:
                    path = Path.Combine(programDataPath, "Certificate", "SRE");
                    break;

                case EFeaurePath.Certificate:
                    path = Path.Combine(programDataPath, "Certificate");
                    break;

                // DownloadsAddons and AddOn are interchangeable: both give
                // Downloads\Notification\AddOns.
                case EFeaurePath.DownloadsAddons:
                case EFeaurePath.AddOn:
                    path = Path.Combine(programDataPath, "Downloads", "Notification", "AddOns"); 
                    break;

                // Likewise, both of these values give Downloads\Notification\Inbuilt.
                case EFeaurePath.DownloadInbuilt:
                case EFeaurePath.InBuilt:
                    path = Path.Combine(programDataPath, "Downloads", "Notification", "Inbuilt"); 
                    break;

                case EFeaurePath.ApplicationLogs:
                    path = Path.Combine(programDataPath, "logs", "Application");
                    break;

                case EFeaurePath.OsRecoveryLog:
                    path = Path.Combine(programDataPath, "logs", "OsRecovery");
                    break;

                case EFeaurePath.ESupport:
                    path = Path.Combine(programDataPath, "logs", "ESupport");
                    break;

                case EFeaurePath.Disha:
                    path = Path.Combine(programDataPath, "Disha");
                    break;

                case EFeaurePath.Reports:
                    path = Path.Combine(programDataPath, "reports");
                    break;

                // The same relative Downloads\Config folder that
                // AutoUpdate.DownloadFeatureElevationCabFiles builds from
                // DordeTorProgramDataDirectory.
                case EFeaurePath.Config:
                    path = Path.Combine(programDataPath, "Downloads", "Config");
                    break;

                case EFeaurePath.HwScripts:
                    path = Path.Combine(programDataPath, "Downloads", "HwScripts");
                    break;

                case EFeaurePath.DriverModel:
                    path = Path.Combine(programDataPath, "Downloads", "DriverModel");
                    break;

                case EFeaurePath.BDBDupLogs:
                    path = Path.Combine(programDataPath, "UpdatePackage", "log");
                    break;

                case EFeaurePath.FullSysInfo:
                    path = Path.Combine(programDataPath, "FullSysInfo");
                    break;

                case EFeaurePath.Downloads:
                    path = Path.Combine(programDataPath, "Downloads");
                    break;

                case EFeaurePath.CustomCatalog:
                    path = Path.Combine(programDataPath, "Downloads", "CustomCatalog");
                    break;

                case EFeaurePath.Torritix:
                    path = Path.Combine(programDataPath, "Torritix");
                    break;

                case EFeaurePath.Ddac:
                    path = Path.Combine(programDataPath, "Downloads", "DDAC");
                    break;

                case EFeaurePath.Remediation:
                    path = Path.Combine(programDataPath, "Downloads", "Notification", "Remediations");
                    break;
            }

            // Null when featureName matched no case.
            return path;
        }

        /// <summary>
        /// Get subagents path.
        /// </summary>
        /// <param name="featureName">Feature Name</param>
        /// <param name="subAgentsPath">Path of SubAgents folder</param>
        /// <returns></returns>
        public static string GetSubAgentsPath(ESubAgentsPath featureName, string subAgentsPath)
        {
            string path = null;

            switch (featureName)
            {
                case ESubAgentsPath.OsRecoverySubAgentLog:
                    path = Path.Combine(subAgentsPath, "DordeTorOsRecoverySubAgent");
                    break;

                case ESubAgentsPath.DordeTorSubAgent:
                    path = Path.Combine(subAgentsPath, "DordeTorServiceSubAgent");
                    break;

                case ESubAgentsPath.HardwareDiagSubAgent:
                    path = Path.Combine(subAgentsPath, "DordeTorHardwareDiagnosticsSubAgent");
                    break;

                case ESubAgentsPath.SoftwareSubAgent:
                    path = Path.Combine(subAgentsPath, "DordeTorSoftwareDiagnosticsSubAgent");
                    break;

                case ESubAgentsPath.DTPDataManager:
                    // The DTP segments are written with backslashes inside one string, so these
                    // four paths rely on Windows separators. With subAgentsPath C:\SA the result
                    // is C:\SA\DTP\Logs\DTP.DataManager.SubAgent.
                    path = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.DataManager.SubAgent");
                    break;
                case ESubAgentsPath.DTPDiagnostics:
                    path = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.Diagnostics.SubAgent");
                    break;
                case ESubAgentsPath.DTPInstrumentation:
                    path = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.Instrumentation.SubAgent");
                    break;
                case ESubAgentsPath.DTPUserSessionAgent:
                    path = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.Instrumentation.UserSessionAgent");
                    break;

                case ESubAgentsPath.BradburyAPISubAgent:
                    // The folder name contains spaces and is kept as a single segment beneath
                    // Torritix.
                    path = Path.Combine(subAgentsPath, "Torritix", "Bradbury API Sub Agent");
                    break;

                case ESubAgentsPath.CoreServicesClient:
                    path = Path.Combine(subAgentsPath, "CoreServices.Client");
                    break;
            }

            return path;
        }

        /// <summary>
        /// Get SA Remediation path.
        /// </summary>
        /// <param name="featureName">Feature Name</param>
        /// <param name="ProgramDataSARemidiationDir">Path of the remediation folder in ProgramData</param>
        /// <returns></returns>
        public static string GetSARemediationPath(ESaRemediationPath featureName, string ProgramDataSARemidiationDir)
        {
            string path = null;

            switch (featureName)
            {
                case ESaRemediationPath.PluginLog:
                    path = Path.Combine(ProgramDataSARemidiationDir, "log", "plugin");
                    break;
                case ESaRemediationPath.DeployerLog:
                    path = Path.Combine(ProgramDataSARemidiationDir, "log");
                    break;
                case ESaRemediationPath.SosInstallerToolLog:
                    path = Path.Combine(ProgramDataSARemidiationDir, "log", "diskmgmt");
                    break;
            }
            return path;
        }

        /// <summary>
        /// Get the SRE path.
        /// </summary>
        /// <param name="featureName">Feature Name</param>
        /// <param name="srePath">path of SRE folder</param>
        /// <returns></returns>
        public static string GetSREPath(EFeaurePath featureName, string srePath)
        {
            string path = null;

            // Only SREHashDb is recognised, giving srePath\HashDB. Every other value returns null.
            if (featureName == EFeaurePath.SREHashDb)
            {
                path = Path.Combine(srePath, "HashDB");
            }

            return path;
        }

        /// <summary>
        /// Gets TT logs path, which is DordeTor relative path.
        /// </summary>
        /// <returns></returns>
        public static string GetToolKitLogs(string programDataPath)
        {
            // Goes up one level from programDataPath to a sibling TechnicianToolkit folder.
            // GetFullPath resolves the "..", so the result is absolute. For example,
            // C:\PD\DordeTor becomes C:\PD\TechnicianToolkit\Logs.
            return Path.GetFullPath(Path.Combine(programDataPath,@"..\TechnicianToolkit", "Logs"));
        }
        /// <summary>
        /// Get the executable file path.
        /// </summary>
        /// <param name="featureName">Feature Name</param>
        /// <param name="installDir">InstallDirectory</param>
        /// <returns></returns>
        public static string GetExecutableFilePath(EFeaurePath featureName, string installDir)
        {
            string path = null;

            switch (featureName)
            {
                case EFeaurePath.OsRecoveryPlugin:
                    path = Path.Combine(installDir, "OSRecoveryPlugin", "TorritixUpdateDordeTorPlugin.exe");
                    break;

                case EFeaurePath.SRE:
                    path = Path.Combine(installDir, "SRE", "SRE.exe");
                    break;

                case EFeaurePath.Installer:
                    // A null or empty installDir is replaced with the process's current directory,
                    // so the result depends on where the process was started.
                    if (string.IsNullOrEmpty(installDir))
                    {
                        installDir = Directory.GetCurrentDirectory();
                    }
                    // DirectoryInfo.Name takes only the last path segment, and the comparison
                    // below ignores case, so a folder named frameworkagents also counts.
                    var dirName = new DirectoryInfo(installDir).Name;

                    // Installer may be run from inside FrameworkAgents or from its parent folder.
                    // For example, C:\X\FrameworkAgents gives C:\X\FrameworkAgents\RenvoVex.exe,
                    // and C:\X gives the same path.
                    if (string.Equals("FrameworkAgents", dirName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        path = Path.Combine(installDir, "RenvoVex.exe");
                    }
                    else
                    {
                        path = Path.Combine(installDir, "FrameworkAgents", "RenvoVex.exe");
                    }

                    break;
            }

            // Null for featureName values other than the three handled above.
            return path;
        }
    }
}
