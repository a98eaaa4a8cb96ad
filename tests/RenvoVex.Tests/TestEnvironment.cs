using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.DordeTor.Client.Tests
{
    /// <summary>
    /// Shared set-up: the program keeps its state in statics, the registry and files, so tests run
    /// one at a time.
    /// </summary>
    internal static class TestEnvironment
    {
        /// <summary>
        /// Writes the applicationSettings.json that CertificateUtility reads from the current
        /// directory; "PROD" selects the production allow-lists.
        /// </summary>
        public static void UseBuild(string build)
        {
            File.WriteAllText(Path.Combine(Environment.CurrentDirectory, "applicationSettings.json"), $"{{\"Build\":\"{build}\"}}");
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RenvoVexTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Removes the Torritix keys that tests write under the local machine.
        /// </summary>
        public static void ClearRegistry()
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                baseKey.DeleteSubKeyTree("SOFTWARE\\Torritix", false);
                baseKey.DeleteSubKeyTree("SOFTWARE\\WOW6432Node\\dotnet", false);
            }
        }

        public static void SetRegistryValue(string keyPath, string name, string value)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey key = baseKey.CreateSubKey(keyPath))
            {
                key.SetValue(name, value);
            }
        }
    }
}
