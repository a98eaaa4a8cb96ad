/*
 * Lets the download stop early when no network is available.
 */
namespace Torritix.DordeTor.Client.DownloadManager
{
    public interface INetworkConnectionChecker
    {
        bool IsNetworkAvailable();
    }
}
