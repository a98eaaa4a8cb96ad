/*
 * Checks the installed version for an update and fetches the catalog through a proxy.
 */
using System.Net;

namespace Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper
{
    public interface ICheckForAutoUpdate
    {
        bool CheckAndDownloadDordeTor(string installedVersion);

        bool DownloadCatalogFromFTP(WebProxy proxy);
    }
}
