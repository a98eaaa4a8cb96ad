/*
 * Wraps cab extraction, directory preparation and a blocking download for the update flow. Each
 * method reports its outcome as a bool. When it catches a failure, it records the cause in
 * AutoUpdateConstants.ExitCodeReturned instead of throwing. DownLoad builds a fresh
 * DownloadManager and its dependencies on each call, subscribes to its completion event and blocks
 * the calling thread until that handler signals.
 */
using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.CabLib;
using System;
using System.Net;
using System.Threading;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    public class AutoUpdateWrapper : IAutoUpdateWrapper
    {
        private static ILogger Logger = LogManager.GetLogger(typeof(AutoUpdateWrapper));

        public bool Decompress(string filePath, string decompressFilePath)
        {
            try
            {
                CabExtractor cabExtractor = new CabExtractor(filePath);

                // A plain false result is returned without setting ExitCodeReturned. Only the
                // exception path records cabdecompressionfailed.
                bool isDecompressionSuccess = cabExtractor.ExtractCabFilesWithPath(decompressFilePath);
                Logger.Info($"{filePath} Is Extraction Successful : {isDecompressionSuccess}");

                return isDecompressionSuccess;
            }
            catch (Exception e)
            {
                Logger.Error("Exception Occurred while Decompressing " + e.Message);
                Logger.Error("Exception Occurred while Decompressing " + e.StackTrace);

                AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.cabdecompressionfailed;

                return false;
            }
        }

        /// <summary>
        /// A missing directory is created. An existing one has its files deleted only when
        /// deleteFiles is true, and is otherwise left untouched. Any exception yields false and
        /// sets directorycreationfailed.
        /// </summary>
        public bool CheckandCreateDirectory(string dirPath, bool deleteFiles = true)
        {
            try
            {
                if (!System.IO.Directory.Exists(dirPath))
                {
                    DirectoryUtility.CreateDirectory(dirPath);
                }
                else if (deleteFiles)
                {
                    DirectoryUtility.DeleteFilesInDirectory(dirPath);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Occurred while creating directory " + ex.Message);
                AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.directorycreationfailed;
                return false;
            }
        }

        public bool DownLoad(string url, EBaseLocation baseLocation, string outputFile, WebProxy proxy, ICertificateUtility certificateUtility)
        {
            INetworkConnectionChecker networkConnection = new NetworkConnectionChecker();
            IProjectTypeHelper projectTypeHelper = new SaProjectTypeHelper();
            IHttpClientFactoryExtn httpClientFactory = new LegacyHttpClientFactory();
            IPartialFileManager partialFileManager = new PartialFileManager();
            // These collaborators are created per call, so no download state carries over between
            // calls.
            IDownloadManager downloadManager = new DownloadManager.DownloadManager(certificateUtility, httpClientFactory, networkConnection, partialFileManager, projectTypeHelper);
            try
            {

                // The handler closure writes this local. It is read only after WaitOne returns,
                // which orders the read after the handler's write.
                bool success = false;
                using AutoResetEvent downloadCompletedEvent = new AutoResetEvent(false);

                // The handler is attached before the download starts, so a completion raised
                // during the DownLoad call is not missed. Any status other than Completed counts
                // as failure and also sets IsNoNetworkAvailable, whatever the actual cause in
                // args.Message.
                downloadManager.DownloadCompleted += (object sender, ProgressEventArgs args) =>
                {

                    if (args.Status == EDownloadStatus.Completed)
                    {
                        success = true;
                    }
                    else
                    {
                        Logger.Error($"Download of {url} failed due to {args.Message}");
                        AutoUpdateConstants.IsNoNetworkAvailable = true;
                        AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.cabdownloadFailed;
                        success = false;
                    }
                    // The event is signalled on both branches. Without this, the WaitOne below
                    // would never return.
                    downloadCompletedEvent.Set();
                };

                downloadManager.DownLoad(url, baseLocation, outputFile, proxy);
                // No timeout is given, so this blocks until the completion handler runs. If
                // DownLoad throws, control goes to the catch block and this wait is skipped.
                downloadCompletedEvent.WaitOne();

                return success;

            }
            catch (Exception e)
            {
                Logger.Error("Exception Occurred while Downloading " + e.Message);
                AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.cabdownloadFailed;
                return false;
            }
        }


    }
}
