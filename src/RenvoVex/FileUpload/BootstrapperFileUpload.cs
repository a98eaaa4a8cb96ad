/*
 * Gathers a failed install's log and details into a temporary folder, zips it and posts the zip to
 * the address in the UploadServer setting. Settings, certificate checks, the JSON writer and the
 * HTTP client factory arrive through Unity-injected properties, so the class must be resolved from
 * the container before the upload is called. Exceptions are caught and logged rather than thrown,
 * and the temporary folder is removed on every path.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.SecurityHelper;
using Unity;
using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;

namespace Torritix.DordeTor.Client.RenvoVex.FileUpload
{
    /// <summary>
    /// Uploads what is known of a failed install: the installer's log and the failure details,
    /// zipped, to the upload address of the program's settings.
    /// </summary>
    public class BootstrapperFileUpload : IBootstrapperFileUpload
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(BootstrapperFileUpload));

        private const string UploadServerKey = "UploadServer";

        [Dependency]
        public IInstallerUtility InstallerUtility { get; set; }

        [Dependency]
        public IConfigurationWrapper ConfigurationWrapper { get; set; }

        [Dependency]
        public ICertificateUtility CertificateUtility { get; set; }

        [Dependency]
        public IHttpClientFactoryExtn HttpClientFactory { get; set; }

        public void UploadInstallFailureCollection()
        {
            // Stamped with the local time to the second, so each run gets its own folder under the
            // temp path.
            string folder = Path.Combine(Path.GetTempPath(), $"RenvoVexFailure_{DateTime.Now:yyyyMMddHHmmss}");
            try
            {
                Directory.CreateDirectory(folder);
                // The log is copied only if it exists, and overwrite true lets a repeated copy
                // into the same folder succeed.
                if (File.Exists(LogManager.LogFilePath))
                {
                    File.Copy(LogManager.LogFilePath, Path.Combine(folder, Path.GetFileName(LogManager.LogFilePath)), true);
                }

                // ExitCodeReturned, InstallErrorCode and ProductToBeInstalled are unqualified, so
                // they come from the statically imported AutoUpdateConstants; a null product
                // leaves Package null instead of throwing.
                InstallerUtility.WriteJsonFileData(Path.Combine(folder, "FailureDetails.json"), new
                {
                    ExitCode = ExitCodeReturned.ToString(),
                    InstallErrorCode,
                    ProcessArgument = InstallerConstants.ProcessArgs.ToString(),
                    Package = ProductToBeInstalled?.DownloadPathURL,
                    Time = DateTime.Now
                });
                string zipFile = Utility.InstallerUtility.CompressFolder(folder);

                // TrimEnd keeps the join to one slash, so a setting with or without a trailing
                // slash gives the same address for the zip's file name.
                string url = ConfigurationWrapper.GetValue(UploadServerKey)?.TrimEnd('/') + "/" + Path.GetFileName(zipFile);
                // Checked before any connection is made; a refused address ends the upload with
                // only a log entry.
                if (!CertificateUtility.IsValidUrl(url))
                {
                    Logger.Error($"{url} is not an https address of an allowed domain");
                    return;
                }

                // Which named client is used depends on whether InstallerConstants holds a proxy.
                string clientName = InstallerConstants.Proxy == null ? DownloadManagerConstant.HttpClientWithoutProxy : DownloadManagerConstant.HttpClientWithProxy;
                // The callback hands each server certificate check to CertificateUtility without a
                // subject list.
                using (HttpClient client = HttpClientFactory.CreateClient(clientName, InstallerConstants.Proxy, (certificate, errors) => CertificateUtility.ValidateUrlCertificate(certificate, errors)))
                using (var content = new ByteArrayContent(File.ReadAllBytes(zipFile)))
                {
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
                    // Blocks until the post completes; the status is only logged, so an error
                    // status still leads to the zip being deleted.
                    HttpResponseMessage response = client.PostAsync(url, content).GetAwaiter().GetResult();
                    Logger.Info($"Failure collection upload answered {(int)response.StatusCode}");
                }

                File.Delete(zipFile);
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost cause, for example the network error inside
                // a wrapping exception.
                Logger.Error("Failure collection could not be uploaded: " + ex.GetBaseException().Message);
            }
            finally
            {
                // Runs after the early return as well as after success or an exception.
                Utilities.DirectoryUtility.DeleteDirectory(folder);
            }
        }
    }
}
