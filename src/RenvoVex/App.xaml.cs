/*
 * Starts the WPF application: sets TLS 1.2 for ServicePointManager connections, hooks
 * unhandled-exception logging, configures the Unity container, hands the command-line arguments to
 * AppViewModel and merges a platform-specific style dictionary. On exit it reports the update exit
 * code as the process exit code. An unhandled exception instead ends the process with the error
 * code.
 */
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.DependencyConfiguration;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.RenvoVex.ViewModel;
using Unity;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows;

namespace Torritix.DordeTor.Client.RenvoVex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(App));

        /// <summary>
        /// Every step sits in one try, so a failure logs only its message and skips the steps after
        /// it, while startup carries on.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // Assigning replaces the whole protocol set, so ServicePointManager-based
                // connections offer only TLS 1.2.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // Subscribing this early means unhandled exceptions raised later, on any thread,
                // are logged and end the process.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                // This must run before the Resolve call below, which reads the container it
                // builds.
                DependencyConfig.Configure();

                AppViewModel appViewModel = new AppViewModel(DependencyConfig.UnityContainer.Resolve<IInstallerUtility>(), new AppConfigWrapper());
                appViewModel.SetInitialInformation(e.Args);

                ResourceDictionary resourceDictionary = new ResourceDictionary();
                if (InstallerConstants.CurrentPlatform == Utility.Platform.Alienware)
                {
                    resourceDictionary.Source = new Uri("/RenvoVex;component\\Styles\\CyberelStyles.xaml", UriKind.RelativeOrAbsolute);
                }
                else
                {
                    resourceDictionary.Source = new Uri("/RenvoVex;component\\Styles\\TorritixStyles.xaml", UriKind.RelativeOrAbsolute);
                }
                // Merging into the application's resources makes the chosen styles available to
                // every window.
                Resources.MergedDictionaries.Add(resourceDictionary);
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured in App.OnSTartup:{ex.Message}");
            }
        }

        /// <summary>
        /// Application exits on main window close.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                Logger.Error($"Application Exit Code on Exit Event {AutoUpdateConstants.ExitCodeReturned}");
                // This replaces whatever exit code the application would otherwise report.
                e.ApplicationExitCode = (int)AutoUpdateConstants.ExitCodeReturned;
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured in App.OnExit:{ex.Message}");
            }
        }

        /// <summary>
        /// Logs an unhandled exception and exits the application.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // With no exception object, nothing is logged and the process is not ended here.
            if (e.ExceptionObject == null)
            {
                return;
            }

            // A thrown object that is not an Exception becomes null here, hence the
            // null-conditional reads below.
            Exception exception = e.ExceptionObject as Exception;
            Logger.Error($"Unhandled Exception Message {exception?.Message}. Exiting Application with return code: {AutoUpdateConstants.ExitCode.error}");
            Logger.Debug($"Unhandled Exception StackTrace {exception?.StackTrace}.");
            // Environment.Exit ends the process at once, so OnExit does not run and the process
            // returns the error code.
            Environment.Exit((int)AutoUpdateConstants.ExitCode.error);
        }
    }
}
