using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.SecurityHelper;

namespace Torritix.DordeTor.Client.Tests
{
    /// <summary>
    /// The program's InstallerUtility with the answers that this machine can't give put in: the
    /// free space of drive C, and a process exit code above 255, which Linux cuts to 8 bits.
    /// </summary>
    internal sealed class MachineInstallerUtility : IInstallerUtility
    {
        private readonly IInstallerUtility _installerUtility;

        public MachineInstallerUtility(IInstallerUtility installerUtility)
        {
            _installerUtility = installerUtility;
        }

        public double FreeSpace { get; set; } = 10240;

        public int? ExitCode { get; set; }

        public double AvailableFreeSpaceFormatted() => FreeSpace;

        public int StartProcess(string fileName, string arguments, bool waitForExit, string runAs = null) => ExitCode ?? _installerUtility.StartProcess(fileName, arguments, waitForExit, runAs);

        public string InvokeNamePipeClient(string methodName, Arguments args = null) => _installerUtility.InvokeNamePipeClient(methodName, args);

        public void GetExistingSettingsFromDB() => _installerUtility.GetExistingSettingsFromDB();

        public bool CheckIfSAUIIsVisible() => _installerUtility.CheckIfSAUIIsVisible();

        public bool CheckFullVersionInstalled() => _installerUtility.CheckFullVersionInstalled();

        public void GenerateEulaKeyForESupport() => _installerUtility.GenerateEulaKeyForESupport();

        public Dictionary<string, object> GetSystemComponents(IEnumerable<string> keys) => _installerUtility.GetSystemComponents(keys);

        public bool CheckOSVersion() => _installerUtility.CheckOSVersion();

        public void FindProjectType() => _installerUtility.FindProjectType();

        public bool WriteJsonFileData(string filePath, object data) => _installerUtility.WriteJsonFileData(filePath, data);
    }

    /// <summary>
    /// The program's CertificateUtility, but a file that exists counts as signed: Windows' trust
    /// check (wintrust) is not on this machine.
    /// </summary>
    internal sealed class SignedFilesCertificateUtility : ICertificateUtility
    {
        private readonly CertificateUtility _certificateUtility = new CertificateUtility();

        public bool ValidateFileCertificate(string filePath, List<string> requiredCertificateSubjectList = null) => File.Exists(filePath);

        public bool IsValidUrl(string url) => _certificateUtility.IsValidUrl(url);

        public bool ValidateUrlCertificate(X509Certificate certificate, SslPolicyErrors sslPolicyErrors, List<string> requiredCertificateSubjectList = null) => _certificateUtility.ValidateUrlCertificate(certificate, sslPolicyErrors, requiredCertificateSubjectList);
    }
}
