namespace Torritix.DordeTor.Client.RenvoVex
{
    public interface IInstaller
    {
        /// <summary>
        /// Downloads and installs the newest agent package, or its patch when isPatch is true.
        /// </summary>
        bool InstallDordeTorAgent(bool isPatch = false);

        bool CheckForDotNetFrameworkUpgrade();

        void RestartService();
    }
}
