/*
 * Tests the auto-update catalog flow against a shared local test server. The flow covers
 * downloading and reading the catalog, picking a newer product, comparing versions, matching
 * dependency rules, extracting cabinets, fetching other downloads and reading the configuration
 * file. The code under test reports through static members imported from AutoUpdateConstants, such
 * as productArray, ProductToBeInstalled, ExitCodeReturned and the catalog path. The constructor
 * therefore resets them before each test. Dispose clears the registry and the program data folder
 * afterwards, so no test sees what an earlier one left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.CabLib;
using Xunit;
using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;

namespace Torritix.DordeTor.Client.Tests
{
    public class CatalogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// AutoUpdate with real certificate and registry helpers.
        /// </summary>
        private readonly AutoUpdate _autoUpdate = new AutoUpdate(new CertificateUtility(), new RegistryUtility());

        public CatalogTests()
        {
            // The discard only evaluates TestServer.Instance, so the server object exists before
            // its address is used below.
            _ = TestServer.Instance;
            // Points the static catalog path at the test server, so every catalog request in this
            // class goes there.
            FtpServerCatalogPath = TestServer.CatalogAddress;
            productArray = null;
            ProductToBeInstalled = null;
            IsMspBeingDownloaded = false;
            // The exit code starts as error, so a test that expects success sees a value the code
            // under test wrote.
            ExitCodeReturned = ExitCode.error;
            // Removes installed versions and flags such as FullPackageInstalled, which change how
            // versions are compared.
            TestEnvironment.ClearRegistry();
        }

        public void Dispose()
        {
            productArray = null;
            TestEnvironment.ClearRegistry();
            // Directory.Delete throws on a missing directory, so the recursive delete runs only
            // when a test created it.
            if (Directory.Exists(DownloadManagerConstant.DordeTorProgramDataDirectory))
            {
                Directory.Delete(DownloadManagerConstant.DordeTorProgramDataDirectory, true);
            }
        }

        [Fact]
        public void CheckForAutoUpdateDownloadsTheCatalogAndPicksTheProduct()
        {
            Assert.True(_autoUpdate.CheckForAutoUpdate("4.1.0.0", "Consumer", "4.1.0.0", TestServer.Proxy));

            Assert.Equal(TestServer.CatalogAddress + "/DordeTorAgent.msi", ProductToBeInstalled.DownloadPathURL);
            Assert.Equal("5", ProductToBeInstalled.Version.Revision);
            // The request log shows the catalog cabinet requested under an upper-case file name.
            Assert.Contains("GET /serviceability/catalog/DORDETORAGENTCATALOG.CAB", TestServer.Instance.Requests);
            // The temporary download folder is gone once the check returns.
            Assert.False(Directory.Exists(DownloadManagerConstant.TemporaryDownloadPath));
        }

        [Fact]
        public void FirstNewerProductWinsAndAMissingOneSaysWhy()
        {
            productArray = new[] { Product("4.1.0.0"), Product("4.3.0.0"), Product("4.4.0.0") };
            Assert.True(_autoUpdate.CheckAndGetAvailableProduct("4.2.0.0", "Consumer", "4.2.0.0"));
            Assert.Same(productArray[1], ProductToBeInstalled);
            Assert.Equal(ExitCode.success, ExitCodeReturned);
            // The chosen product's four parts are joined into the dotted version string.
            Assert.Equal("4.3.0.0", DordeTorVersion);

            // An equal version is not an upgrade, so nothing is picked and the exit code says no
            // higher version exists.
            productArray = new[] { Product("4.2.0.0") };
            Assert.False(_autoUpdate.CheckAndGetAvailableProduct("4.2.0.0", "Consumer", "4.2.0.0"));
            Assert.Equal(ExitCode.DordeTorAgentHigherVersionNotAvailable, ExitCodeReturned);
            Assert.Null(ProductToBeInstalled);

            productArray = new[] { Product("0.0.0.0") };
            Assert.False(_autoUpdate.CheckAndGetAvailableProduct("0.0.0.0", "Consumer", null));
            Assert.Equal(ExitCode.platform, ExitCodeReturned);

            Assert.False(_autoUpdate.CheckAndGetAvailableProduct("4.2", "Consumer", "4.2"));
        }

        [Fact]
        public void HigherRevisionCountsOnlyWithoutTheFullPackage()
        {
            var installed = Version("4.2.0.4");

            // Revision 5 is above revision 4, so this counts as an upgrade.
            Assert.True(_autoUpdate.CompareVersionsAndCheckIfUpgradeIsRequired(installed, Version("4.2.0.5")));
            // Parts compare as numbers: 10 beats 2, where a string comparison would put "10"
            // before "2".
            Assert.True(_autoUpdate.CompareVersionsAndCheckIfUpgradeIsRequired(installed, Version("4.10.0.0")));
            Assert.False(_autoUpdate.CompareVersionsAndCheckIfUpgradeIsRequired(installed, Version("3.9.9.9")));

            TestEnvironment.SetRegistryValue("SOFTWARE\\Torritix\\DordeTorAgent", ERegistryKey.FullPackageInstalled.ToString(), "True");
            Assert.False(_autoUpdate.CompareVersionsAndCheckIfUpgradeIsRequired(installed, Version("4.2.0.5")));
            Assert.True(_autoUpdate.CompareVersionsAndCheckIfUpgradeIsRequired(installed, Version("4.2.1.0")));
        }

        [Fact]
        public void DependsOnSetsIncludeAndExcludeTheInstalledVersion()
        {
            SoftwareBundleProduct patch = Product("5.0.0.0", "https://dl.repairdesk.example/serviceability/catalog/DordeTorAgent.msp");
            // DependsOn is an array of groups of categories. This single category takes the
            // Version of Win32_Product rows matching the Where clause. It accepts values matching
            // the Include pattern ^4\. unless they also match the Exclude pattern ^4\.0\. .
            patch.DependsOn = new[]
            {
                new[] { new SoftwareBundleProductCategoriesCategory { Property = "Version", Class = "Win32_Product", Where = "Name like '%DordeTor%'", Include = new[] { "^4\\." }, Exclude = new[] { "^4\\.0\\." } } }
            };
            productArray = new[] { patch };

            Assert.True(_autoUpdate.CheckAndGetAvailableProduct("4.2.0.0", "Consumer", "4.2.0.0"));
            Assert.True(IsMspBeingDownloaded);
            Assert.Same(patch, ProductToBeInstalled);
            Assert.Equal("5.0.0.0", DordeTorVersion);
            Assert.Equal(ExitCode.success, ExitCodeReturned);

            Assert.False(_autoUpdate.CheckAndGetAvailableProduct("4.0.3.0", "Consumer", "4.0.3.0"));
            Assert.False(_autoUpdate.CheckAndGetAvailableProduct("3.9.0.0", "Consumer", "3.9.0.0"));
        }

        [Fact]
        public void CatalogFileGivesTheListOfTheProjectType()
        {
            var reader = new DordeTorAgentCatalogFileReader();
            string catalog = Path.Combine(TestServer.DataFolder, "DordeTorAgentCatalog.xml");

            // The project type is passed as a string; the lower-case "commercial" still selects
            // exactly one product, with its dependency rules read from the XML.
            SoftwareBundleProduct commercial = reader.GetProductsDetailFromCatalogFile(catalog, "commercial").Single();
            Assert.Equal("5", commercial.Version.MajorVersion);
            Assert.Equal("Win32_Product", commercial.DependsOn.Single().Single().Class);
            Assert.Equal(new[] { "^4\\." }, commercial.DependsOn[0][0].Include);

            // This project type's single product has no DependsOn, and its Hash is 64 characters
            // long.
            SoftwareBundleProduct consumer = reader.GetProductsDetailFromCatalogFile(catalog, EProjectType.ProManage.ToString()).Single();
            Assert.Null(consumer.DependsOn);
            Assert.Equal(64, consumer.Hash.Length);
        }

        [Fact]
        public void CabinetsExtractWithTheirFolders()
        {
            string folder = TestEnvironment.NewFolder();

            // stored.cab keeps its folder layout, so readme.txt lands in a sub folder under the
            // target.
            Assert.True(new CabExtractor(Path.Combine(TestServer.DataFolder, "stored.cab")).ExtractCabFilesWithPath(folder));
            Assert.Equal("stored file in a sub folder\n", File.ReadAllText(Path.Combine(folder, "sub", "readme.txt")));
            Assert.True(File.Exists(Path.Combine(folder, "DordeTorAgentConfiguration.xml")));

            // Several MSZIP blocks, each referring back to the output of the ones before.
            Assert.True(new CabExtractor(Path.Combine(TestServer.DataFolder, "mszip.cab")).ExtractCabFilesWithPath(folder));
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(File.ReadAllBytes(Path.Combine(folder, "data", "big.txt")));
                // BitConverter gives upper-case pairs joined by dashes, so dashes are removed and
                // the text is lowered before it is compared with the expected digest.
                Assert.Equal("bd0c8a47b81f7fe20855746023233d421de1de9a6e33e6a9db60a93d4d2ae5e5", BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant());
            }

            // The second cabinet extracts into the same folder, next to the first one's files.
            Assert.Equal("small\n", File.ReadAllText(Path.Combine(folder, "small.txt")));
        }

        [Fact]
        public void DamagedCabinetGivesFalse()
        {
            string folder = TestEnvironment.NewFolder();
            byte[] cabinet = File.ReadAllBytes(Path.Combine(TestServer.DataFolder, "mszip.cab"));
            string damaged = Path.Combine(folder, "damaged.cab");

            // The clone keeps the original bytes intact for the truncated case below.
            byte[] altered = (byte[])cabinet.Clone();
            // XOR with 0x55 flips four bits of the middle byte; for example 0x00 becomes 0x55.
            altered[altered.Length / 2] ^= 0x55;
            File.WriteAllBytes(damaged, altered);
            Assert.False(new CabExtractor(damaged).ExtractCabFilesWithPath(Path.Combine(folder, "out")));

            // Drops the last 100 bytes, so the cabinet ends early.
            File.WriteAllBytes(damaged, cabinet.Take(cabinet.Length - 100).ToArray());
            Assert.False(new CabExtractor(damaged).ExtractCabFilesWithPath(Path.Combine(folder, "out")));

            File.WriteAllText(damaged, "not a cabinet");
            Assert.False(new CabExtractor(damaged).ExtractCabFilesWithPath(Path.Combine(folder, "out")));
            // None of the three failed extractions created the output folder.
            Assert.False(Directory.Exists(Path.Combine(folder, "out")));

            // A cabinet path that does not exist makes Decompress return false and set the cabinet
            // decompression exit code.
            Assert.False(new AutoUpdateWrapper().Decompress(damaged + ".missing", folder));
            Assert.Equal(ExitCode.cabdecompressionfailed, ExitCodeReturned);
        }

        [Fact]
        public void OtherDownloadsFetchFromTheCatalogAddress()
        {
            // Copies the same cabinet under each name the downloads ask for, overwriting copies
            // left from earlier runs.
            foreach (string name in new[] { "DordeTorConfig.cab", DordeTorAddOnCab, DordeTorDriverModelCatalogFile })
            {
                File.Copy(Path.Combine(TestServer.DataFolder, "stored.cab"), Path.Combine(TestServer.CatalogFolder, name), true);
            }

            string programData = DownloadManagerConstant.DordeTorProgramDataDirectory;
            // A manual proxy on localhost, using the port of the test server's proxy address.
            var proxy = new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "127.0.0.1", ProxyPort = new Uri(TestServer.Instance.ProxyAddress).Port };

            // The configuration cabinet is extracted under ProgramData\Config with its sub folder,
            // and the downloaded cabinet is removed afterwards.
            Assert.True(_autoUpdate.DownloadConfigurationFiles(Path.Combine("Config", "DordeTorConfig.cab"), proxy, EProjectType.Consumer));
            Assert.True(File.Exists(Path.Combine(programData, "Config", "sub", "readme.txt")));
            Assert.False(File.Exists(Path.Combine(programData, "Config", "DordeTorConfig.cab")));

            // The hash database is stored as SRE\HashDB\Index.cab, whatever the file name in the
            // URL.
            Assert.True(_autoUpdate.DownloadHashDb(TestServer.CatalogAddress + "/DordeTorConfig.cab", TestServer.Proxy));
            Assert.True(File.Exists(Path.Combine(programData, "SRE", "HashDB", "Index.cab")));

            // The add-on cabinet is kept as a file rather than extracted.
            Assert.True(_autoUpdate.DownloadAddOnCabFile(proxy));
            Assert.True(File.Exists(Path.Combine(programData, "Agent", "Downloads", "Notification", "AddOns", DordeTorAddOnCab)));

            // Each inner list names catalog files. Both cabinets are extracted into
            // ProgramData\Downloads: one yields the configuration XML and the other the catalog
            // XML.
            Assert.True(_autoUpdate.DownloadFeatureElevationCabFiles(new List<List<string>> { new List<string> { DordeTorDriverModelCatalogFile }, new List<string> { DordeTorAgentCatalogFile } }, proxy));
            Assert.True(File.Exists(Path.Combine(programData, "Downloads", "DordeTorAgentConfiguration.xml")));
            Assert.True(File.Exists(Path.Combine(programData, "Downloads", "DordeTorAgentCatalog.xml")));

            Assert.True(_autoUpdate.DownloadFile(TestServer.CatalogAddress + "/DordeTorAgent.msi", Path.Combine("Agent", "DordeTorAgent.msi"), EBaseLocation.ProgramData, proxy));
            Assert.True(File.Exists(Path.Combine(programData, "Agent", "DordeTorAgent.msi")));

            // The same download made with the Direct proxy option returns false.
            Assert.False(_autoUpdate.DownloadFile(TestServer.CatalogAddress + "/DordeTorAgent.msi", "DordeTorAgent.msi", EBaseLocation.ProgramData, new Proxy { ProxyOption = EProxyOption.Direct }));
        }

        [Fact]
        public void ConfigurationIsReadFromItsFolder()
        {
            var reader = new ConfigurationReaderWriter();
            string folder = Path.Combine(TestEnvironment.NewFolder(), "config");

            // A null folder gives null.
            Assert.Null(reader.Read(null));
            // A missing folder also gives null, and the read creates that folder.
            Assert.Null(reader.Read(folder));
            Assert.True(Directory.Exists(folder));

            // Truncated XML makes the read throw; ThrowsAny also accepts types derived from
            // InvalidOperationException.
            File.WriteAllText(Path.Combine(folder, ConfigurationFileName), "<DordeTorAgentConfiguration");
            Assert.ThrowsAny<InvalidOperationException>(() => reader.Read(folder));

            // The failed read leaves the lock free, so another thread reads at once.
            File.WriteAllText(Path.Combine(folder, ConfigurationFileName), "<DordeTorAgentConfiguration><Setting>1</Setting></DordeTorAgentConfiguration>");
            Task<DordeTorAgentConfiguration> read = Task.Run(() => reader.Read(folder));
            // Wait returns false after two seconds if the second read is still blocked.
            Assert.True(read.Wait(TimeSpan.FromSeconds(2)));
            Assert.NotNull(read.Result);
        }

        private static SoftwareBundleProduct Product(string version, string url = TestServer.CatalogAddress + "/DordeTorAgent.msi")
        {
            string[] parts = version.Split('.');
            return new SoftwareBundleProduct
            {
                DownloadPathURL = url,
                Version = new SoftwareBundleProductVersion { MajorVersion = parts[0], MinorVersion = parts[1], BuildNumber = parts[2], Revision = parts[3] }
            };
        }

        /// <summary>
        /// Builds the version type that CompareVersionsAndCheckIfUpgradeIsRequired takes, split in
        /// the same four-part way.
        /// </summary>
        private static TorritixSoftwareBundleProductVersion Version(string version)
        {
            string[] parts = version.Split('.');
            return new TorritixSoftwareBundleProductVersion { MajorVersion = parts[0], MinorVersion = parts[1], BuildNumber = parts[2], Revision = parts[3] };
        }
    }
}
