/*
 * Deletes and reads whole files by path. Deletion catches and logs any exception, so callers never
 * see it fail, while reading passes every error on to the caller.
 */
using System;
using System.IO;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class FileUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(FileUtility));

        /// <summary>
        /// Deletes the file if it exists; a failure is only logged.
        /// </summary>
        public static void DeleteFile(string filePath)
        {
            try
            {
                // File.Exists gives false for a null, empty or malformed path, so those cases skip
                // the delete without throwing.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to delete {filePath}: {ex.Message}");
            }
        }

        /// <summary>
        /// Loads the whole file into one array in memory; unlike DeleteFile, a missing or locked
        /// file throws here.
        /// </summary>
        public static byte[] GetByteStream(string filePath)
        {
            return File.ReadAllBytes(filePath);
        }
    }
}
