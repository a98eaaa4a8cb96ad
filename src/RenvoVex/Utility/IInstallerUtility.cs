/*
 * Declares the installer's helper operations: pipe calls, settings, system checks, process start
 * and JSON writing.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public interface IInstallerUtility
    {
        string InvokeNamePipeClient(string methodName, Arguments args = null);

        void GetExistingSettingsFromDB();

        bool CheckIfSAUIIsVisible();

        bool CheckFullVersionInstalled();

        void GenerateEulaKeyForESupport();

        Dictionary<string, object> GetSystemComponents(IEnumerable<string> keys);

        bool CheckOSVersion();

        double AvailableFreeSpaceFormatted();

        void FindProjectType();

        /// <summary>
        /// runAs is optional; callers such as ProgressViewModel pass only the first three.
        /// </summary>
        int StartProcess(string fileName, string arguments, bool waitForExit, string runAs = null);

        /// <summary>
        /// BootstrapperFileUpload writes FailureDetails.json through it.
        /// </summary>
        bool WriteJsonFileData(string filePath, object data);
    }
}
