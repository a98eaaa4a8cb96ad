/*
 * Carries out one install or patch pass. It hands the installed version to CheckForAutoUpdate and
 * uploads failure data when the resulting exit code is not one of the expected outcomes. On
 * non-patch passes it brings the agent service back when no higher version exists. Both
 * StartServiceIfRequired and RestartService stop a running service within a timeout and then call
 * CheckStartTypeAndStartService. That method uses WMI to switch a Disabled start mode to Automatic
 * for some launch arguments before starting the service. GetInstalledProductVersion reads the
 * registry version, raising its fourth part by one when a full version is installed, and records
 * IsUpgrade. The dependencies are Unity-injected properties, so they must be set before any method
 * is called.
 */
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper;
using Torritix.DordeTor.Client.RenvoVex.FileUpload;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;
namespace Torritix.DordeTor.Client.RenvoVex
{
    /// <summary>
    /// Installs or patches the agent through CheckForAutoUpdate and restarts the DordeTorAgent
    /// service afterwards. Outcome detail is written to the shared ExitCodeReturned.
    /// </summary>
    public class Installer : IInstaller
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(Installer));

        [Dependency]
        public ICheckForAutoUpdate CheckForAutoUpdate { get; set; }
        [Dependency]
        public IInstallerUtility InstallerUtility { get; set; }
        [Dependency]
        public IRenvoVexPackage RenvoVexPackage { get; set; }
        [Dependency]
        public IRegistryUtility RegistryUtility { get; set; }
        [Dependency]
        public IBootstrapperFileUpload FileUpload { get; set; }

        public bool InstallDordeTorAgent(bool isPatch = false)
        {
            bool isSuccess;
            try
            {
                string installedProductVersion = GetInstalledProductVersion();
                Logger.Info("Installed Version: " + installedProductVersion);
                isSuccess = CheckForAutoUpdate.CheckAndDownloadDordeTor(installedProductVersion);

                // Exit codes that are treated as expected outcomes. A failed run with any other
                // code, such as ExitCode.error, uploads the failure collection, while a failure
                // with ExitCode.cancel does not.
                List<ExitCode> exitCodes = new List<ExitCode>()
                { ExitCode.success,
                    ExitCode.cancel,
                    ExitCode.DordeTorAgentHigherVersionNotAvailable,
                    ExitCode.nonetworkavailable };

                if (!isSuccess && !exitCodes.Contains(ExitCodeReturned)) 
                {
                    FileUpload.UploadInstallFailureCollection();
                }

                // Restart the service and continue even if the latest version is not available
                if (!isPatch)
                {
                    // Runs after successful runs too, but it acts only when the exit code is
                    // DordeTorAgentHigherVersionNotAvailable. It never sets isSuccess to true and
                    // can only turn it false (uibusy).
                    HandleHigherVersionNotAvailable(ref isSuccess);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                ExitCodeReturned = ExitCode.error;
                Logger.Error("Error Occured while processing InstallDordeTorAgent: " + ex.Message);
                isSuccess = false;
            }
            return isSuccess;
        }

        private void HandleHigherVersionNotAvailable(ref bool isSuccess)
        {
            if (ExitCodeReturned == ExitCode.DordeTorAgentHigherVersionNotAvailable)
            {
                // On the esupport path, the EULA key is generated first. If the SAUI is visible,
                // the service is left alone and the run fails with uibusy; otherwise the service
                // is restarted.
                if (InstallerConstants.ProcessArgs == EProcessArgument.esupport)
                {
                    InstallerUtility.GenerateEulaKeyForESupport();
                    if (InstallerUtility.CheckIfSAUIIsVisible())
                    {
                        ExitCodeReturned = ExitCode.uibusy;
                        isSuccess = false;
                    } else {
                        // true forces a stop of a running service, so it is restarted rather than
                        // left running.
                        StartServiceIfRequired(true);
                    } 
                }
                else
                {
                    // false leaves a running service untouched; it is started only when stopped or
                    // stopping.
                    StartServiceIfRequired(false);
                }
            }
        }

        private void StartServiceIfRequired(bool isEsupport)
        {
            try
            {
                using ServiceController sc = new ServiceController(InstallerConstants.DordeTorServiceName);
                if (isEsupport)
                {
                    // The esupport restart waits 10 seconds for the stop, against 60 seconds in
                    // RestartService.
                    TimeSpan timeout = TimeSpan.FromMilliseconds(10000);
                    if (sc.Status.Equals(ServiceControllerStatus.Running))
                    {
                        sc.Stop();
                        WaitForServiceToStop(sc, timeout);

                    }

                }
                // StopPending is included so that a stop which outlasted the timeout still leads
                // to a start attempt.
                if (sc.Status.Equals(ServiceControllerStatus.Stopped) || sc.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    CheckStartTypeAndStartService(sc);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only, and the caller's isSuccess is not changed.
                Logger.Error($"Error Occured while processing StartServiceIfRequired {ex.ToString()}");
            }
        }

        /// <summary>
        /// Waits for the service to stop. A stop that outlasts the timeout is logged, and the
        /// caller goes on with the status the service has then.
        /// </summary>
        private void WaitForServiceToStop(ServiceController sc, TimeSpan timeout)
        {
            try
            {
                sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                Logger.Info("DordeTorAgent service is still stopping after " + timeout);
            }
        }

        private void CheckStartTypeAndStartService (ServiceController sc)
        {
            const string serviceName = InstallerConstants.DordeTorServiceName;
            #pragma warning disable CA1416
            string query = "SELECT StartMode FROM Win32_Service WHERE Name='" + serviceName + "'";
            try
            {
                // true means "may start". It turns false when the start mode is Disabled and back
                // to true only after a successful ChangeStartMode call.
                bool isServiceStartTypeChanged = true;

                //Check if service start type is disabled and change to Automatic
                try
                {
                    using var searcher = new ManagementObjectSearcher(query);
                    using ManagementObjectCollection services = searcher.Get();
                    foreach (var service in services.OfType<ManagementObject>())
                    {
                        // If the query matches no service, the flag stays true and a start is
                        // still attempted.
                        if (service["StartMode"].ToString() == "Disabled")
                        {
                            isServiceStartTypeChanged = false;
                        }
                    }
                    if (!isServiceStartTypeChanged)
                    {
                        // With any other launch argument, a Disabled service keeps its start mode
                        // and is not started.
                        if (InstallerConstants.ProcessArgs == EProcessArgument.noargument || InstallerConstants.ProcessArgs == EProcessArgument.esupport) //changing the startup type to automatic in case it is disabled in registry and no argument is passed in the command line
                        {
                            using (var classInstance = new ManagementObject(string.Format("Win32_Service.Name=\"{0}\"", serviceName)))
                            {
                                // The value returned by InvokeMethod is not checked; the flag is
                                // set to true once the call returns without throwing.
                                classInstance.InvokeMethod("ChangeStartMode", new object[] { "Automatic" });
                                isServiceStartTypeChanged = true;
                            }
                        }
                       
                    }
                }
                catch (Exception e)
                {
                    // After a WMI error, the start still happens only if the flag is true at this
                    // point. An error after Disabled was seen leaves it false, so the start is
                    // skipped.
                    Logger.Error("Error Occured while checking service start type - proceeding with service start " + e.Message + " ");
                }

                // Start the service
                if (isServiceStartTypeChanged)
                {
                    Logger.Info("Starting DordeTorAgent service");
                    // Exceptions from Start, such as on a service that is still disabled, are
                    // caught and logged below.
                    sc.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error Occured while checking service start type and service start " + ex.Message);
            }
        }
        
        public string GetInstalledProductVersion()
        {
            // Get Product Version from registry
            string productVersion = RegistryUtility.GetPropertyValue("Version", null);
            if (string.IsNullOrEmpty(productVersion))
            {
                productVersion = "0.0.0.0";
                InstallerConstants.IsUpgrade = false;
            }
            else if(InstallerUtility.CheckFullVersionInstalled())
            {
                string[] productVersionParts = productVersion.Split(new[] { '.' });

                if (productVersionParts.Length == 4)
                {
                    productVersionParts[3] = Convert.ToString(Convert.ToInt32(productVersionParts[3])+1);
                } 

                productVersion = string.Join(".", productVersionParts);
                InstallerConstants.IsUpgrade = true;
            }
            return productVersion;
        }

        public bool CheckForDotNetFrameworkUpgrade()
        {
            bool isSuccess = RenvoVexPackage.CheckAndDownloadDotNetUtilities();
            bool isRestart = false;
            // isRestart is a throwaway local. The call is made only for its service-restart
            // effect, which depends on the exit code left by the .NET utilities check.
            HandleHigherVersionNotAvailable(ref isRestart);
            return isSuccess;
        }

        /// <summary>
        /// Unlike StartServiceIfRequired, this method always stops a running service, waits up to
        /// 60 seconds, then starts it through the start-mode check. Errors are logged and not
        /// rethrown.
        /// </summary>
        public void RestartService()
        {
            try
            {
                using ServiceController sc = new ServiceController(InstallerConstants.DordeTorServiceName);
                TimeSpan timeout = TimeSpan.FromMilliseconds(60000);
                if (sc.Status.Equals(ServiceControllerStatus.Running))
                {
                    sc.Stop();
                    WaitForServiceToStop(sc, timeout);
                }

                if (sc.Status.Equals(ServiceControllerStatus.Stopped) || sc.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    CheckStartTypeAndStartService(sc);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error occurred while processing RestartService: {ex.Message}");
            }
        }
    }
}
