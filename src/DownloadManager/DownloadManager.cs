/*
 * Runs one HTTPS download on a thread-pool task. It checks the URL, the network and the target
 * path, and resumes from a partial file through a Range request when bytes are already on disk. It
 * then streams the body into that partial file and moves the file onto the target. Complete turns
 * every outcome into a status, logs it and raises DownloadCompleted; this includes cancellation
 * through the shared token source and any exception.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;

namespace Torritix.DordeTor.Client.DownloadManager
{
    /// <summary>
    /// Downloads one file over HTTPS into the temp or program-data folder. The download runs in
    /// the background and ends with exactly one DownloadCompleted event, on every path.
    /// </summary>
    public class DownloadManager : IDownloadManager
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(DownloadManager));

        private const int BufferSize = 81920;

        /// <summary>
        /// Cancellation of the running download. It is shared by all instances, so the window's
        /// Cancel, which resolves its own instance, stops the download that another one started.
        /// </summary>
        private static CancellationTokenSource runningDownload = new CancellationTokenSource();

        private readonly ICertificateUtility _certificateUtility;
        private readonly IHttpClientFactoryExtn _httpClientFactory;
        private readonly INetworkConnectionChecker _networkConnectionChecker;
        private readonly IPartialFileManager _partialFileManager;
        private readonly IProjectTypeHelper _projectTypeHelper;

        public event EventHandler<ProgressEventArgs> DownloadCompleted;

        public DownloadManager(ICertificateUtility certificateUtility, IHttpClientFactoryExtn httpClientFactory, INetworkConnectionChecker networkConnectionChecker, IPartialFileManager partialFileManager, IProjectTypeHelper projectTypeHelper)
        {
            _certificateUtility = certificateUtility;
            _httpClientFactory = httpClientFactory;
            _networkConnectionChecker = networkConnectionChecker;
            _partialFileManager = partialFileManager;
            _projectTypeHelper = projectTypeHelper;
        }

        /// <summary>
        /// Each call makes its own token source and stores it in the static field before the task
        /// starts, so CancelDownload targets this download from then on. The method returns before
        /// any check runs.
        /// </summary>
        public void DownLoad(string url, EBaseLocation baseLocation, string outputFile, WebProxy proxy)
        {
            var cancellation = new CancellationTokenSource();
            runningDownload = cancellation;
            Task.Run(() => DownloadAsync(url, baseLocation, outputFile, proxy, cancellation.Token));
        }

        /// <summary>
        /// Cancels whichever source DownLoad stored last; before any download, this is the initial
        /// source, which no download uses.
        /// </summary>
        public void CancelDownload()
        {
            Logger.Info("Cancelling the running download");
            runningDownload.Cancel();
        }

        private async Task DownloadAsync(string url, EBaseLocation baseLocation, string outputFile, WebProxy proxy, CancellationToken cancellationToken)
        {
            var progress = new ProgressEventArgs();
            try
            {
                if (!_certificateUtility.IsValidUrl(url))
                {
                    Complete(progress, EDownloadStatus.InvalidUrl, $"{url} is not an https address of an allowed domain");
                    return;
                }

                if (!_networkConnectionChecker.IsNetworkAvailable())
                {
                    Complete(progress, EDownloadStatus.NoNetwork, "No network is available");
                    return;
                }

                if (!DownloadManagerUtility.ValidateDownloadPath(baseLocation, outputFile, out string downloadPath))
                {
                    Complete(progress, EDownloadStatus.InvalidPath, $"{outputFile} is not a path under {baseLocation}");
                    return;
                }

                // The partial file lives beside the target, so its folder must exist before its
                // length is read or the file is opened.
                Directory.CreateDirectory(Path.GetDirectoryName(downloadPath));
                // A partial file left by an interrupted run gives the resume offset; with none,
                // the offset is 0 and no Range header is sent.
                long downloadedLength = _partialFileManager.GetDownloadedLength(downloadPath);
                string clientName = proxy == null ? DownloadManagerConstant.HttpClientWithoutProxy : DownloadManagerConstant.HttpClientWithProxy;

                using (HttpClient client = _httpClientFactory.CreateClient(clientName, proxy, (certificate, errors) => _certificateUtility.ValidateUrlCertificate(certificate, errors)))
                using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    request.Headers.Add("ProjectType", _projectTypeHelper.FetchProjectType());
                    request.Headers.Add("InstallId", _projectTypeHelper.GetInstallId());
                    if (downloadedLength > 0)
                    {
                        // Asks for the bytes from the offset to the end: with 1000 bytes on disk,
                        // the header is Range: bytes=1000-.
                        request.Headers.Range = new RangeHeaderValue(downloadedLength, null);
                    }

                    // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                    // in chunks instead of being buffered; the token also aborts the wait for
                    // headers.
                    using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                    {
                        if (response.StatusCode == HttpStatusCode.NotFound)
                        {
                            Complete(progress, EDownloadStatus.NotFound, $"{url} was not found");
                            return;
                        }

                        if (!response.IsSuccessStatusCode)
                        {
                            Complete(progress, EDownloadStatus.Failed, $"{url} answered {(int)response.StatusCode} {response.ReasonPhrase}");
                            return;
                        }

                        // A server that ignores the range sends the whole file, which starts over.
                        bool resume = response.StatusCode == HttpStatusCode.PartialContent;
                        // When resuming, counting starts at the bytes already on disk, and
                        // Content-Length covers only the rest. For example, 1000 bytes on disk
                        // plus a 3000-byte 206 body gives TotalBytes 4000. A fresh download
                        // without Content-Length has TotalBytes 0.
                        progress.BytesReceived = resume ? downloadedLength : 0;
                        progress.TotalBytes = progress.BytesReceived + (response.Content.Headers.ContentLength ?? 0);

                        using (Stream source = await response.Content.ReadAsStreamAsync())
                        using (Stream target = _partialFileManager.OpenPartialFile(downloadPath, resume))
                        {
                            var buffer = new byte[BufferSize];
                            int read;
                            while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                            {
                                // Checked again after each read, so a cancellation that arrives
                                // while a chunk is in flight stops before that chunk is written.
                                cancellationToken.ThrowIfCancellationRequested();
                                await target.WriteAsync(buffer, 0, read, cancellationToken);
                                progress.BytesReceived += read;
                                // With those numbers, after the first 1000 bytes BytesReceived is
                                // 2000, giving 2000*100/4000 = 50. Multiplying before dividing
                                // keeps integer division from giving 0, and TotalBytes 0 yields 0
                                // instead of a division by zero.
                                progress.ProgressPercentage = progress.TotalBytes > 0 ? (int)(progress.BytesReceived * 100 / progress.TotalBytes) : 0;
                            }
                        }
                    }
                }

                // A cancellation after the last chunk still counts, and the partial file then
                // stays in place instead of becoming the target.
                cancellationToken.ThrowIfCancellationRequested();
                _partialFileManager.CompletePartialFile(downloadPath);
                progress.ProgressPercentage = 100;
                Complete(progress, EDownloadStatus.Completed, $"Downloaded {Path.GetFileName(downloadPath)}");
            }
            catch (OperationCanceledException)
            {
                Complete(progress, EDownloadStatus.Cancelled, $"Download of {url} was cancelled");
            }
            catch (Exception ex)
            {
                // Any other exception thrown once the token is cancelled is reported as Cancelled,
                // otherwise as Failed, with the innermost exception's message.
                Complete(progress, cancellationToken.IsCancellationRequested ? EDownloadStatus.Cancelled : EDownloadStatus.Failed, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Handlers run on the download's thread-pool thread, not the caller's, and receive the
        /// progress object that the copy loop filled.
        /// </summary>
        private void Complete(ProgressEventArgs progress, EDownloadStatus status, string message)
        {
            progress.Status = status;
            progress.Message = message;
            Logger.Info($"Download ended: {status}, {message}");
            DownloadCompleted?.Invoke(this, progress);
        }
    }
}
