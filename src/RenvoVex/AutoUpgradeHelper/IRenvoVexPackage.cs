namespace Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper
{
    /// <summary>
    /// Downloads, checks and installs the agent package and the .NET desktop runtime it needs.
    /// </summary>
    public interface IRenvoVexPackage
    {
        bool DownloadDordeTorAgent(string downloadPathUrl);

        bool ValidateDordeTorAgentFileHash();

        /// <summary>
        /// Installs the downloaded package; with msiAvailableForMsp, the MSI downloaded beside a
        /// patch that failed is installed together with that patch.
        /// </summary>
        bool InstallDordeTorApplication(bool msiAvailableForMsp);

        bool CheckAndDownloadDotNetUtilities();
    }
}
