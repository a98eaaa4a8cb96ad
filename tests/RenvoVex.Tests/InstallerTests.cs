/*
 * Tests the installer program. It covers reading start arguments and culture, prerequisite checks,
 * a signature failure followed by a failure upload, package hash checks and installs, installing
 * the framework prerequisite, a run with nothing newer to install, and failure uploads. State is
 * shared through static members of AutoUpdateConstants, ProgramState and InstallerConstants, and
 * Reset runs before and after every test. Services come from Resolve and the dependency container.
 * Static event handlers are removed in finally blocks, so they never fire in later tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.RenvoVex;
using Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper;
using Torritix.DordeTor.Client.RenvoVex.DependencyConfiguration;
using Torritix.DordeTor.Client.RenvoVex.FileUpload;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.RenvoVex.ViewModel;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Unity;
using Xunit;
using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;
using static Torritix.DordeTor.Client.Tests.ProgramState;

namespace Torritix.DordeTor.Client.Tests
{
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// Registry key that holds the installed agent's Version and Type values.
        /// </summary>
        private const string AgentKey = "SOFTWARE\\Torritix\\DordeTorAgent";

        public InstallerTests()
        {
            // Reset runs here and again in Dispose, so neither a leftover from an earlier test nor
            // this test's changes reach the next one.
            Reset();
        }

        public void Dispose()
        {
            Reset();
        }

        [Fact]
        public void StartReadsTheArgumentTheLanguageAndTheCatalogAddress()
        {
            // Culture is per thread, so the original is restored in finally.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // The check further down shows that SetInitialInformation replaces this value with
                // the test server's catalog address.
                FtpServerCatalogPath = "https://elsewhere.repairdesk.example/catalog";
                var viewModel = new AppViewModel(Resolve<IInstallerUtility>(), new AppConfigWrapper());

                // With no arguments the program runs with its UI shown.
                Assert.True(viewModel.SetInitialInformation(new string[0]));
                Assert.Equal(EProcessArgument.noargument, InstallerConstants.ProcessArgs);
                Assert.True(InstallerConstants.IsUIVisible);
                // Language and culture are stored as separate parts, joined here back into
                // "de-DE".
                Assert.Equal("de-DE", InstallerConstants.CurrentLanguage + "-" + InstallerConstants.CurrentCulture);
                Assert.Equal(TestServer.CatalogAddress, FtpServerCatalogPath);
                Assert.Equal(Platform.Torritix, InstallerConstants.CurrentPlatform);
                Assert.Equal(EProjectType.Consumer, InstallerConstants.ProjectTypeVal);

                // The argument "ESupport" maps to esupport despite its mixed case.
                Assert.True(viewModel.SetInitialInformation(new[] { "ESupport" }));
                Assert.Equal(EProcessArgument.esupport, InstallerConstants.ProcessArgs);
                Assert.True(InstallerConstants.IsUIVisible);

                // An unknown argument runs silently, with no UI.
                Assert.True(viewModel.SetInitialInformation(new[] { "unknown" }));
                Assert.Equal(EProcessArgument.silent, InstallerConstants.ProcessArgs);
                Assert.False(InstallerConstants.IsUIVisible);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PrerequisiteCheckGivesTheExitCodeOfTheFirstFailedCheck()
        {
            // The test sets FreeSpace and ExitCode on this utility to steer the checks below.
            var installerUtility = new MachineInstallerUtility(Resolve<IInstallerUtility>());
            var install = new InstallDordeTor(Resolve<IInstaller>(), installerUtility, Resolve<IRegistryUtility>());
            Assert.True(install.PrerequisiteCheck());

            // The platform check fails first; the flag is set back so later cases reach the checks
            // after it.
            InstallerConstants.IsProperPlatform = false;
            Assert.False(install.PrerequisiteCheck());
            Assert.Equal(ExitCode.platform, ExitCodeReturned);
            InstallerConstants.IsProperPlatform = true;

            // With 1500.4 free the space check fails and records 548 as the space required.
            installerUtility.FreeSpace = 1500.4;
            Assert.False(install.PrerequisiteCheck());
            Assert.Equal(ExitCode.space, ExitCodeReturned);
            Assert.Equal(548, InstallerConstants.ApproximateSpaceRequired);
            installerUtility.FreeSpace = 10240;

            // Each tuple holds a registry key, a value name, the value, and the exit code the
            // check must report when only that value exists.
            var editions = new[]
            {
                Tuple.Create("SOFTWARE\\Torritix\\DordeTor", "Version", "2.0", ExitCode.commercial),
                Tuple.Create(AgentKey, "Version", "1.6.3.0", ExitCode.commercial),
                Tuple.Create(AgentKey, "Type", "COMMERCIAL", ExitCode.commercial),
                Tuple.Create("SOFTWARE\\Torritix\\DordeTor ProManage", "Version", "3.1", ExitCode.promanage)
            };
            foreach (var edition in editions)
            {
                // Clears the registry for each case, so only one edition is present at a time.
                TestEnvironment.ClearRegistry();
                TestEnvironment.SetRegistryValue(edition.Item1, edition.Item2, edition.Item3);
                // Starts from error, so each match proves the check wrote the code.
                ExitCodeReturned = ExitCode.error;
                Assert.False(install.PrerequisiteCheck());
                Assert.Equal(edition.Item4, ExitCodeReturned);
            }

            TestEnvironment.ClearRegistry();
            // A newer agent version with no edition marker passes.
            TestEnvironment.SetRegistryValue(AgentKey, "Version", "4.1.0.0");
            Assert.True(install.PrerequisiteCheck());
        }

        [Fact]
        public void InstallStopsAtTheSignatureCheckAndUploadsTheFailure()
        {
            int failures = 0;
            // Counts how often the static OnFailure event fires.
            InstallDordeTor.DownloadStatus onFailure = () => failures++;
            InstallDordeTor.OnFailure += onFailure;
            // Empties the upload folder, so the single file checked below comes from this run.
            ClearUploads();
            try
            {
                // The catalog must be downloaded first, so InstallProduct has a product to fetch.
                Assert.True(Resolve<ICheckForAutoUpdate>().DownloadCatalogFromFTP(TestServer.Proxy));
                new InstallDordeTor(Resolve<IInstaller>(), Resolve<IInstallerUtility>(), Resolve<IRegistryUtility>()).InstallProduct();
            }
            finally
            {
                InstallDordeTor.OnFailure -= onFailure;
            }

            // Windows' trust check isn't on this machine, so the package is refused and deleted.
            Assert.Equal(ExitCode.msivalidationfailed, ExitCodeReturned);
            // The failure is raised exactly once.
            Assert.Equal(1, failures);
            Assert.Contains("GET /serviceability/catalog/DordeTorAgent.msi", TestServer.Instance.Requests);
            // The package path was recorded, but the file itself was deleted.
            Assert.EndsWith("DordeTorAgent.msi", DownloadApplicationPath);
            Assert.False(File.Exists(DownloadApplicationPath));
            Assert.Single(Directory.GetFiles(TestServer.Instance.UploadFolder));
            Assert.False(Directory.Exists(DownloadManagerConstant.TemporaryDownloadPath));
        }

        [Fact]
        public void PackageHashAndInstallGoThroughWindowsInstaller()
        {
            UseMsiexecStandIn();
            string package = Path.Combine(TestEnvironment.NewFolder(), "DordeTorAgent.msi");
            File.Copy(Path.Combine(TestServer.DataFolder, "DordeTorAgent.msi"), package);
            // The first consumer product from the catalog supplies the expected hash for the
            // copied package.
            ProductToBeInstalled = CatalogProducts("Consumer")[0];
            DownloadApplicationPath = package;
            IRenvoVexPackage renvoVexPackage = Resolve<IRenvoVexPackage>();
            bool? installed = null;
            // Records the success flag of the most recent install.
            RenvoVexPackage.OnInstallStatus onInstall = isSuccess => installed = isSuccess;
            RenvoVexPackage.OnInstall += onInstall;
            try
            {
                Assert.True(renvoVexPackage.ValidateDordeTorAgentFileHash());
                // The install succeeds with error code 0, and the event reports true.
                Assert.True(renvoVexPackage.InstallDordeTorApplication(false));
                Assert.Equal(ExitCode.success, ExitCodeReturned);
                Assert.Equal(0, InstallErrorCode);
                Assert.True(installed);

                // The path named .msp gets the msp exit codes here, while the altered .msi below
                // gets the msi code.
                DownloadApplicationPath = Path.Combine(Path.GetDirectoryName(package), "Missing.msp");
                Assert.False(renvoVexPackage.ValidateDordeTorAgentFileHash());
                Assert.Equal(ExitCode.msphashvalidationfailed, ExitCodeReturned);
                Assert.False(renvoVexPackage.InstallDordeTorApplication(false));
                Assert.Equal(ExitCode.mspinstallationfailed, ExitCodeReturned);
                Assert.NotEqual(0, InstallErrorCode);
                Assert.False(installed);

                // Appending text changes the file's bytes, so its hash no longer matches.
                File.AppendAllText(package, "altered");
                DownloadApplicationPath = package;
                Assert.False(renvoVexPackage.ValidateDordeTorAgentFileHash());
                Assert.Equal(ExitCode.msihashvalidationfailed, ExitCodeReturned);
            }
            finally
            {
                RenvoVexPackage.OnInstall -= onInstall;
            }
        }

        [Fact]
        public void FrameworkIsInstalledOnlyWhenTheRuntimeIsMissing()
        {
            // Loads the consumer products from the catalog.
            productArray = CatalogProducts("Consumer");
            // Copies the installer into the catalog folder, so the server can serve it.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PreReqInstaller.exe"), Path.Combine(TestServer.CatalogFolder, "PreReqInstaller.exe"), true);
            const string request = "GET /serviceability/catalog/PreReqInstaller.exe";
            // The request log is shared across tests, so later counts are compared with this
            // starting count.
            int downloads = TestServer.Instance.Requests.Count(line => line == request);

            // With 8.0.11 registered, the check returns true and nothing is downloaded.
            SetDesktopRuntime("8.0.11");
            Assert.True(Resolve<IRenvoVexPackage>().CheckAndDownloadDotNetUtilities());
            Assert.Equal(downloads, TestServer.Instance.Requests.Count(line => line == request));

            TestEnvironment.ClearRegistry();
            // With only 7.0.20 registered, the installer is downloaded once and then fails
            // validation.
            SetDesktopRuntime("7.0.20");
            Assert.False(Resolve<IRenvoVexPackage>().CheckAndDownloadDotNetUtilities());
            Assert.Equal(ExitCode.frameworkvalidationfailed, ExitCodeReturned);
            Assert.Equal(downloads + 1, TestServer.Instance.Requests.Count(line => line == request));

            // Signed as far as this machine can tell, the PreReqInstaller stand-in runs.
            DependencyConfig.Configure();
            // These registrations come after Configure, so the package resolved below is built
            // with them.
            DependencyConfig.UnityContainer.RegisterInstance<ICertificateUtility>(new SignedFilesCertificateUtility());
            var installerUtility = new MachineInstallerUtility(Resolve<IInstallerUtility>());
            DependencyConfig.UnityContainer.RegisterInstance<IInstallerUtility>(installerUtility);
            IRenvoVexPackage renvoVexPackage = Resolve<IRenvoVexPackage>();
            var progress = new List<string>();
            // Records start and finish as "started" and "done", and each progress report as its
            // number.
            InstallerUtility.OnDownloadDotNet onDownload = status => progress.Add(status ? "done" : "started");
            InstallerUtility.OnDownloadProgress onProgress = percentage => progress.Add(percentage.ToString());
            InstallerUtility.OnDownload += onDownload;
            InstallerUtility.OnProgress += onProgress;
            try
            {
                Assert.True(renvoVexPackage.CheckAndDownloadDotNetUtilities());
            }
            finally
            {
                InstallerUtility.OnDownload -= onDownload;
                InstallerUtility.OnProgress -= onProgress;
            }

            // The run reports start, 25, 50, 75 and then done.
            Assert.Equal(new[] { "started", "25", "50", "75", "done" }, progress);
            Assert.True(InstallerConstants.IsFrameWorkInstalled);
            Assert.False(InstallerConstants.IsRestartRequired);

            // With PREREQ_EXIT_CODE set to 5, the run fails and InstallErrorCode holds 5; the
            // variable is cleared in finally.
            Environment.SetEnvironmentVariable("PREREQ_EXIT_CODE", "5");
            try
            {
                Assert.False(renvoVexPackage.CheckAndDownloadDotNetUtilities());
                Assert.Equal(ExitCode.frameworkinstallationfailed, ExitCodeReturned);
                Assert.Equal(5, InstallErrorCode);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PREREQ_EXIT_CODE", null);
            }

            // A process can't exit with 3010 on Linux, whose exit codes have 8 bits.
            installerUtility.ExitCode = 3010;
            Assert.True(renvoVexPackage.CheckAndDownloadDotNetUtilities());
            Assert.True(InstallerConstants.IsRestartRequired);
        }

        [Fact]
        public void NoHigherVersionAndRestartServiceEndCleanly()
        {
            // The installed version is set so the catalog offers nothing newer.
            TestEnvironment.SetRegistryValue(AgentKey, "Version", "4.2.0.5");
            productArray = CatalogProducts("Consumer");
            ClearUploads();
            IInstaller installer = Resolve<IInstaller>();

            Assert.False(installer.CheckForDotNetFrameworkUpgrade());
            Assert.Equal(ExitCode.DordeTorAgentHigherVersionNotAvailable, ExitCodeReturned);

            // Installing ends with the same code, and nothing is uploaded for this outcome.
            Assert.False(installer.InstallDordeTorAgent());
            Assert.Equal(ExitCode.DordeTorAgentHigherVersionNotAvailable, ExitCodeReturned);
            Assert.Empty(Directory.GetFiles(TestServer.Instance.UploadFolder));

            // There is no service manager here; the restart logs its failure and returns.
            installer.RestartService();
        }

        [Fact]
        public void FailureCollectionReachesTheUploadServer()
        {
            ExitCodeReturned = ExitCode.msiinstallationfailed;
            // The preset exit code and error code should appear in the uploaded details.
            InstallErrorCode = 1603;
            ClearUploads();

            Resolve<IBootstrapperFileUpload>().UploadInstallFailureCollection();

            // Exactly one upload is expected, and its name starts with RenvoVexFailure_.
            string upload = Directory.GetFiles(TestServer.Instance.UploadFolder).Single();
            Assert.StartsWith("RenvoVexFailure_", Path.GetFileName(upload));
            using (ZipArchive archive = ZipFile.OpenRead(upload))
            {
                Assert.Contains(archive.Entries, entry => entry.Name == "RenvoVex.log");
                using (var reader = new StreamReader(archive.Entries.Single(entry => entry.Name == "FailureDetails.json").Open()))
                {
                    string details = reader.ReadToEnd();
                    // The exit code is written as its enum name in quotes, and the error code as a
                    // bare number.
                    Assert.Contains("\"ExitCode\":\"msiinstallationfailed\"", details);
                    Assert.Contains("\"InstallErrorCode\":1603", details);
                }
            }
        }

        /// <summary>
        /// Marks a desktop runtime as present by writing a value named after the version, with data
        /// "1", under both registry paths.
        /// </summary>
        private static void SetDesktopRuntime(string version)
        {
            // The program reads the key of the machine's architecture.
            TestEnvironment.SetRegistryValue(InstallerConstants.DotNetDesktopRegistryPath, version, "1");
            TestEnvironment.SetRegistryValue(InstallerConstants.DotNetDesktopArm64RegistryPath, version, "1");
        }

        /// <summary>
        /// The upload folder is shared across tests, so it is emptied before a test counts the
        /// files in it.
        /// </summary>
        private static void ClearUploads()
        {
            foreach (string file in Directory.GetFiles(TestServer.Instance.UploadFolder))
            {
                File.Delete(file);
            }
        }
    }
}
