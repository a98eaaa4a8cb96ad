using System;
using System.IO;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class DirectoryUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(DirectoryUtility));

        /// <summary>
        /// True when the folder is a reparse point (junction or symbolic link).
        /// </summary>
        public static bool IsJunctionDirectry(string path)
        {
            return Directory.Exists(path) && new DirectoryInfo(path).Attributes.HasFlag(FileAttributes.ReparsePoint);
        }

        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes every file under the folder and keeps the folders.
        /// </summary>
        public static void DeleteFilesInDirectory(string path)
        {
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Deletes the folder and all it holds; a failure is only logged.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to delete {path}: {ex.Message}");
            }
        }

        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(path, searchPattern, searchOption);
        }
    }
}
