/*
 * Builds the Unity container through which the program's classes get their collaborators, mapping
 * each listed interface to one implementation registered as a singleton. Until Configure runs, the
 * UnityContainer property holds an empty container, so resolving anything must wait for Configure.
 * Each call builds a fresh container, so instances resolved from an earlier container are not
 * shared with ones resolved later.
 */
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper;
using Torritix.DordeTor.Client.RenvoVex.FileUpload;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Unity;

namespace Torritix.DordeTor.Client.RenvoVex.DependencyConfiguration
{
    /// <summary>
    /// Joins the program's classes: one instance of each for the whole run.
    /// </summary>
    public static class DependencyConfig
    {
        /// <summary>
        /// Starts as an empty container so the property is never null before Configure; the private
        /// setter leaves Configure as the only place that replaces it.
        /// </summary>
        public static IUnityContainer UnityContainer { get; private set; } = new UnityContainer();

        public static void Configure()
        {
            // RegisterSingleton makes the container hand out one instance for every resolve of
            // that interface. Types with [Dependency] properties, such as BootstrapperFileUpload,
            // get those properties filled from these registrations when they are resolved through
            // the container.
            UnityContainer = new UnityContainer()
                .RegisterSingleton<IInstaller, Installer>()
                .RegisterSingleton<IInstallerUtility, InstallerUtility>()
                .RegisterSingleton<IInstallerUtilityExtn, InstallerUtilityExtn>()
                .RegisterSingleton<IConfigurationWrapper, AppConfigWrapper>()
                .RegisterSingleton<ICheckForAutoUpdate, CheckForAutoUpdate>()
                .RegisterSingleton<IRenvoVexPackage, RenvoVexPackage>()
                .RegisterSingleton<IBootstrapperFileUpload, BootstrapperFileUpload>()
                .RegisterSingleton<IAutoUpdate, AutoUpdate>()
                .RegisterSingleton<IAutoUpdateWrapper, AutoUpdateWrapper>()
                .RegisterSingleton<IRegistryUtility, RegistryUtility>()
                .RegisterSingleton<ICertificateUtility, CertificateUtility>()
                .RegisterSingleton<IEncryptionDecryption, EncryptionDecryption>()
                .RegisterSingleton<IDownloadManager, DownloadManager.DownloadManager>()
                .RegisterSingleton<IHttpClientFactoryExtn, LegacyHttpClientFactory>()
                .RegisterSingleton<INetworkConnectionChecker, NetworkConnectionChecker>()
                .RegisterSingleton<IPartialFileManager, PartialFileManager>()
                .RegisterSingleton<IProjectTypeHelper, SaProjectTypeHelper>();
        }
    }
}
