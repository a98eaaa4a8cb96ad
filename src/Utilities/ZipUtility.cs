using System;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Zip package utility class
    /// </summary>
    public static class ZipUtility
    {
        private static readonly ILogger logger = LogManager.GetLogger(typeof(ZipUtility));

        /// <summary>
        /// Keys are matched case-sensitively, so ".XML" gives an empty content type.
        /// </summary>
        private static Dictionary<string, string> fileDict;

        /// <summary>
        /// Iniatilize the Zip Utility.
        /// </summary>
        static ZipUtility()
        {
            fileDict = new Dictionary<string, string>();
            fileDict.Add(".xml", "text/xml");
            fileDict.Add(".txt", "text/plain");
            fileDict.Add(".rtf", "application/rtf");
            fileDict.Add(".gif", "image/gif");
            fileDict.Add(".jpeg", "image/jpeg");
            fileDict.Add(".tiff", "image/tiff");
            fileDict.Add(".pdf", "application/pdf");
            fileDict.Add(".doc", "text/richtext");
            fileDict.Add(".docx", "text/richtext");
            fileDict.Add(".ppt", "text/richtext");
            fileDict.Add(".xls", "text/richtext");
        }
        /// <summary>
        /// compress Folder contents.
        /// </summary>
        /// <param name="rootDir">Path where the files and subfolder exists.</param>
        public static string CompressFolder(string rootDir)
        {
            var packageFullPath = rootDir + ".zip";
            // OpenOrCreate adds to an existing zip with the same name; parts already present are
            // skipped, not replaced.
            using (var package = Package.Open(packageFullPath.ToSafeFileName(), FileMode.OpenOrCreate))
            {
                foreach (var dirFile in DirectoryUtility.GetFiles(rootDir, "*.*", SearchOption.AllDirectories))
                {
                    // Spaces become underscores and the root folder is cut off, so "C:\\Logs\\a
                    // b.txt" under "C:\\Logs" becomes "\\a_b.txt".
                    var uriString = new Uri(dirFile.Replace(' ', '_').Substring(rootDir.Length), UriKind.Relative);

                    string contentType = GetContentType(dirFile);
                    if (!package.PartExists(PackUriHelper.CreatePartUri(uriString)))
                    {
                        var packagePart = package.CreatePart(PackUriHelper.CreatePartUri(uriString), contentType,
                           CompressionOption.Maximum);
                        byte[] file = FileUtility.GetByteStream(dirFile);
                        packagePart.GetStream().Write(file, 0, file.Length);
                    }
                }
            }

            return packageFullPath;
        }

        /// <summary>
        /// returns the Mime Header value based on the file extension passed
        /// </summary>
        /// <param name="fileName">File name or full file path</param>
        public static string GetContentType(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            string fileExtension = Path.GetExtension(fileName);
            string contentType = string.Empty;
            if (!string.IsNullOrEmpty(fileExtension))
            {
                if (!fileDict.TryGetValue(fileExtension, out contentType))
                {
                    // Unknown extensions give an empty string.
                    contentType = string.Empty;
                }
            }
            return contentType;
        }

        /// <summary>
        /// Gzip the filepath and returns the fullpath of gz file.
        /// </summary>
        /// <param name="fileFullPath">file path</param>
        public static string GZipPackage(string fileFullPath)
        {
            if (string.IsNullOrEmpty(fileFullPath))
                return string.Empty;

            FileInfo fileToBeCompressed = new FileInfo(fileFullPath);
            // The .gz file sits next to the source and is overwritten if it exists.
            FileInfo gZipFile = new FileInfo(fileFullPath + ".gz");
            using (FileStream sourceFileStream = fileToBeCompressed.OpenRead())
            {
                using (FileStream targetFileStream = gZipFile.Create())
                {
                    using (GZipStream gZipStream = new GZipStream(targetFileStream, CompressionMode.Compress))
                    {
                        sourceFileStream.CopyTo(gZipStream);
                    }
                }
            }

            return gZipFile.FullName;
        }

        /// <summary>
        /// Compress file in directory
        /// </summary>
        /// <param name="filePath">
        /// This indicate path of the file.
        /// </param>
        /// <param name="rootDir">
        /// This indicate root directory of the file.
        /// </param>
        /// <returns>
        /// return compress file path.
        /// </returns>
        public static string CompressFile(string filePath, string rootDir)
        {
            // The timestamp has one-second resolution, so two calls in the same second open the
            // same package, and a part of the same name is replaced.
            var packageFullPath = rootDir + "\\CustomerUpload_" + DateTime.Now.ToString(@"yyyyMMddHHmmss") + ".zip";
            using (var package = Package.Open(packageFullPath.ToSafeFileName(), FileMode.OpenOrCreate))
            {
                Uri uriString = new Uri(System.IO.Path.GetFileName(filePath.Replace(' ', '_')), UriKind.Relative);
                string contentType = GetContentType(filePath);
                Uri partUri = PackUriHelper.CreatePartUri(uriString);
                if (package.PartExists(partUri))
                {
                    package.DeletePart(partUri);
                }
                var packagePart = package.CreatePart(partUri, contentType, CompressionOption.Maximum);
                byte[] file = FileUtility.GetByteStream(filePath);
                packagePart.GetStream().Write(file, 0, file.Length);
            }

            return packageFullPath;
        }

        /// <summary>
        /// Compresses the content of source directory.
        /// </summary>
        public static bool CompressDirectory(string sourceDirectory, string destinationFile)
        {
            // A failed run is retried up to three more times, and the result is awaited
            // synchronously.
            return RetryPolicyManager.ExecuteAsync(CompressDirectoryOnce, options =>
                options.RetryWhen((isValid, retryCount) => !isValid).RetryAttempts(3)).GetAsyncResult();

            bool CompressDirectoryOnce()
            {
                try
                {
                    // CreateFromDirectory throws if the destination exists, so a retry fails again
                    // unless the earlier file is gone.
                    ZipFile.CreateFromDirectory(sourceDirectory, destinationFile, CompressionLevel.Optimal, false);
                    // Opening the archive just written checks that it reads as a valid zip before
                    // success is reported.
                    using (ZipFile.OpenRead(destinationFile))
                    {
                    }
                    return true;
                }
                catch (Exception exception)
                {
                    logger.Error($"Failed to compress directory: {exception.Message}");
                    return false;
                }
            }
        }

        /// <summary>
        /// Extracts the content to destination folder.
        /// This method require the app to be full-trust app to avoid the issue of unauthorized access to destination folder.
        /// </summary>
        public static bool ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName)
        {
            if (string.IsNullOrEmpty(destinationDirectoryName)
                || destinationDirectoryName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;

            ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
            return true;
        }

        /// <summary>
        /// This method is used only for the path configured controller  
        /// </summary>
        public static StringBuilder ExtractFileContentFromZip(string zipFilePath, string fileName)
        {
            StringBuilder stringBuilder = new StringBuilder();
            using (ZipArchive archive = ZipFile.OpenRead(zipFilePath))
            {                
                ZipArchiveEntry entry = null;
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Matching is on the entry name without folder and is case-sensitive; the
                    // first match wins.
                    entry = archive.Entries.FirstOrDefault(zipEntry => zipEntry.Name.Equals(fileName));
                }                
                if (entry != null)
                {
                    using (Stream stream = entry.Open())
                    {
                        string strResult;
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            while ((strResult = reader.ReadLine()) != null)
                            {
                                // Line breaks are dropped, so the lines are joined with nothing
                                // between them.
                                stringBuilder.Append(strResult);
                            }
                        }
                    }
                }
            }
           
            return stringBuilder;
        }

    }
}
