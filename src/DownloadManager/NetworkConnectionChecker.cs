using System.Net.NetworkInformation;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public class NetworkConnectionChecker : INetworkConnectionChecker
    {
        /// <summary>
        /// True when a network interface other than loopback is up.
        /// </summary>
        public bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
