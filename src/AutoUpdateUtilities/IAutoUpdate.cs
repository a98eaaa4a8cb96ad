/*
 * Operations the update flow uses: choosing the catalog product for an installed version and
 * project type, fetching and unpacking the catalog, hashing the downloaded package, and
 * downloading files.
 */
using System.Net;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DownloadManager;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    public interface IAutoUpdate
    {
        bool CheckAndGetAvailableProduct(string installedVersion, string ProjectType, string PropertyValue);

        bool DownloadCatalogFile(string url, EBaseLocation baseLocation, string OutputFolder, WebProxy proxy);

        bool DeCompressCabFile(string FilePath, string DecompressFilePath);

        string GetFileHash();

        bool DownloadFile(string url, string outputFile, EBaseLocation baseLocation, Proxy proxy);
    }
}
