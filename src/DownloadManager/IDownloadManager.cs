using System;
using System.Net;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public interface IDownloadManager
    {
        /// <summary>
        /// Raised once for every download, with Status Completed or a failure status and Message.
        /// </summary>
        event EventHandler<ProgressEventArgs> DownloadCompleted;

        /// <summary>
        /// Starts downloading url into outputFile under baseLocation, through proxy when one is
        /// given, and returns at once.
        /// </summary>
        void DownLoad(string url, EBaseLocation baseLocation, string outputFile, WebProxy proxy);

        /// <summary>
        /// Stops the download that is running.
        /// </summary>
        void CancelDownload();
    }
}
