/*
 * Resolves a download target under an allowed root, checks a downloaded file's certificate and
 * deletes files. A file that fails validation is deleted at once.
 */
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System;
using System.Collections.Generic;
using System.IO;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public static class DownloadManagerUtility
    {
        static readonly ILogger logger = LogManager.GetLogger(typeof(DownloadManagerUtility));

        /// <summary>
        /// Temp maps to the temp folder plus DordeTorAgent plus outputDirectory. ProgramData maps
        /// to ProgramData\torritix\DordeTor plus outputDirectory. Any other value leaves the path
        /// empty and returns false.
        /// </summary>
        public static bool ValidateDownloadPath(EBaseLocation baseLocation, string outputDirectory, out string downloadPath)
        {
            bool success = false;
            downloadPath = string.Empty;
            string tempDownloadPath = string.Empty;

            switch (baseLocation)
            {
                case EBaseLocation.Temp:
                    tempDownloadPath = Path.Combine(Path.GetTempPath(), DownloadManagerConstant.TempDirectory, outputDirectory);
                    break;
                case EBaseLocation.ProgramData:
                    tempDownloadPath = Path.Combine(DownloadManagerConstant.DordeTorProgramDataDirectory, outputDirectory);
                    break;
            }

            if (!string.IsNullOrEmpty(tempDownloadPath) && (tempDownloadPath.IndexOfAny(Path.GetInvalidPathChars()) <= 0))
            {
                // GetFullPath resolves ".." segments, so the prefix check below tests the real
                // location. An outputDirectory that climbs out of both roots fails, although
                // downloadPath still receives the resolved path.
                downloadPath = Path.GetFullPath(tempDownloadPath);
                success = downloadPath.StartsWith(Path.GetTempPath()) || downloadPath.StartsWith(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData));
            }

            return success;
        }

        /// <summary>
        /// A missing file returns false and nothing is deleted. A file whose certificate does not
        /// match the subject list is deleted before false is returned.
        /// </summary>
        public static bool ValidateDownloadedFile(ICertificateUtility certificateUtility, List<string> certificateSubjectList, string downloadPath)
        {
            if (!File.Exists(downloadPath))
            {
                return false;
            }

            if (!certificateUtility.ValidateFileCertificate(downloadPath, certificateSubjectList))
            {
                DeleteDownloadedFile(downloadPath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The stream is closed first, so the handle is released before the delete. Errors are
        /// logged and swallowed, so callers cannot tell whether the file was removed.
        /// </summary>
        public static void DeleteDownloadedFile(string filePath, FileStream fileStream = null)
        {
            try
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                    logger.Info("Deleted file: " + Path.GetFileName(filePath));
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to delete the file {Path.GetFileName(filePath)} due to an error: {ex.Message}");
            }
        }
    }
}
