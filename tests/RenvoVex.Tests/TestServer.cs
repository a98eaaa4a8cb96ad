using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Torritix.DordeTor.Stubs;

namespace Torritix.DordeTor.Client.Tests
{
    /// <summary>
    /// The download server stand-in, started once for the test run over a copy of the test data,
    /// with the test certificate authority trusted by Mono's certificate stores.
    /// </summary>
    internal static class TestServer
    {
        public const string CatalogAddress = "https://dl.repairdesk.example/serviceability/catalog";

        private static DownloadServer server;

        public static string DataFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        public static DownloadServer Instance => server ?? (server = Start());

        public static string CatalogFolder { get; private set; }

        public static WebProxy Proxy => new WebProxy(Instance.ProxyAddress);

        private static DownloadServer Start()
        {
            TrustTestAuthority();
            TestEnvironment.UseBuild("DEV");
            string root = TestEnvironment.NewFolder();
            CatalogFolder = Path.Combine(root, "serviceability", "catalog");
            Directory.CreateDirectory(CatalogFolder);
            foreach (string name in new[] { "DORDETORAGENTCATALOG.CAB", "DordeTorAgent.msi" })
            {
                File.Copy(Path.Combine(DataFolder, name), Path.Combine(CatalogFolder, name));
            }

            return new DownloadServer(root, new X509Certificate2(Path.Combine(DataFolder, "server.pfx"), string.Empty));
        }

        /// <summary>
        /// Adds the test authority to the user's Mono stores (the managed one that X509Chain reads
        /// and the one that TLS reads), and takes it out again when the test run ends.
        /// </summary>
        private static void TrustTestAuthority()
        {
            string trustFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", ".mono", "new-certs", "Trust");
            string[] before = Directory.Exists(trustFolder) ? Directory.GetFiles(trustFolder) : new string[0];
            var authority = new X509Certificate2(Path.Combine(DataFolder, "ca.crt"));
            using (Process sync = Process.Start(new ProcessStartInfo("cert-sync", $"--quiet --user \"{Path.Combine(DataFolder, "ca.crt")}\"") { UseShellExecute = false }))
            {
                sync.WaitForExit();
            }

            string[] added = Directory.GetFiles(trustFolder).Except(before).ToArray();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Untrust(authority, added);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Untrust(authority, added);
        }

        private static void Untrust(X509Certificate2 authority, string[] files)
        {
            using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Remove(authority);
            }

            foreach (string file in files)
            {
                File.Delete(file);
            }
        }
    }
}
