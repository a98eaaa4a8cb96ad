/*
 * Restores the program's static state between tests to that of a fresh start. Reset re-runs
 * DependencyConfig.Configure and clears the registry keys that tests write. It then sets the
 * AutoUpdateConstants fields (imported through using static) and InstallerConstants back to fixed
 * defaults aimed at TestServer. Resolve reads from the container that Configure sets up, so
 * anything resolved after Reset comes from fresh registrations. The PATH and catalog helpers are
 * independent of Reset.
 */
using System;
using System.IO;
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.RenvoVex.DependencyConfiguration;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Unity;
using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;

namespace Torritix.DordeTor.Client.Tests
{
    /// <summary>
    /// Puts the program's shared state back to that of a fresh start that points at the download
    /// server stand-in, and joins its classes anew through DependencyConfig.
    /// </summary>
    internal static class ProgramState
    {
        public static T Resolve<T>() => DependencyConfig.UnityContainer.Resolve<T>();

        public static void Reset()
        {
            DependencyConfig.Configure();
            TestEnvironment.ClearRegistry();
            productArray = null;
            ProductToBeInstalled = null;
            // Starts at error, so a test sees any other code only if the code under test set it.
            ExitCodeReturned = ExitCode.error;
            InstallErrorCode = 0;
            IsMspBeingDownloaded = false;
            IsNoNetworkAvailable = false;
            DownloadApplicationPath = null;
            // Catalog requests go to the address that TestServer's DownloadServer answers.
            FtpServerCatalogPath = TestServer.CatalogAddress;
            InstallerConstants.ProcessArgs = EProcessArgument.noargument;
            InstallerConstants.IsUIVisible = true;
            InstallerConstants.IsProperPlatform = true;
            InstallerConstants.IsRestartRequired = false;
            InstallerConstants.ProjectTypeVal = EProjectType.Consumer;
            InstallerConstants.CurrentLanguage = "en";
            InstallerConstants.CurrentCulture = "US";
            InstallerConstants.ProxyType = EProxyType.none;
            InstallerConstants.UserProxy = null;
            // Reading TestServer.Instance starts the server on the first Reset. Only the port is
            // kept from its proxy address, so a proxy address ending in :8888 gives a loopback
            // manual proxy on port 8888.
            InstallerConstants.ManualProxy = new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "127.0.0.1", ProxyPort = new Uri(TestServer.Instance.ProxyAddress).Port };
            InstallerConstants.Proxy = TestServer.Proxy;
        }

        /// <summary>
        /// Puts the msiexec stand-in first on the PATH.
        /// </summary>
        public static void UseMsiexecStandIn()
        {
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs");
            string path = Environment.GetEnvironmentVariable("PATH");
            // Skips the prepend when the stubs folder already leads PATH, so repeated calls don't
            // stack copies of it.
            if (!path.StartsWith(stubs))
            {
                Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
            }
        }

        public static SoftwareBundleProduct[] CatalogProducts(string projectType)
        {
            // Parses the XML catalog in the data folder, not the CAB copy that TestServer serves.
            return new DordeTorAgentCatalogFileReader().GetProductsDetailFromCatalogFile(Path.Combine(TestServer.DataFolder, "DordeTorAgentCatalog.xml"), projectType);
        }
    }
}
