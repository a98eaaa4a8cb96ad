/*
 * Helpers behind the update flow: preparing a folder (deleting its files unless deleteFiles is
 * false), unpacking an archive, and downloading under a base location.
 */
using System.Net;
using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.SecurityHelper;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    public interface IAutoUpdateWrapper
    {
        bool CheckandCreateDirectory(string dirPath, bool deleteFiles = true);

        bool Decompress(string filePath, string decompressFilePath);

        bool DownLoad(string url, EBaseLocation baseLocation, string outputFile, WebProxy proxy, ICertificateUtility certificateUtility);
    }
}
