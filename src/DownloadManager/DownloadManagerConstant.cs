/*
 * Defines names and paths shared by the download code. One GUID is generated per process, so every
 * path built from RandomGuidString points to the same folder within a run.
 */
using System;
using System.IO;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public static class DownloadManagerConstant
    {
        public static string RandomGuidString { get { return RandomGuid; } }

        public const string TempDirectory = "DordeTorAgent";

        public const int RetryInMilliseconds = 30000;

        public static readonly string DordeTorProgramDataDirectory = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"torritix\DordeTor");

        /// <summary>
        /// This must stay above TemporaryDownloadPath. Static initializers run in textual order,
        /// and if it were moved below, RandomGuidString would still be null when that path is
        /// built.
        /// </summary>
        private static readonly string RandomGuid = Guid.NewGuid().ToString();

        public static string TemporaryDownloadPath { get; set; } = Path.Combine(Path.GetTempPath(), TempDirectory, RandomGuidString);

        public const string DordeTorDirectory = @"torritix\DordeTor";

        public const string HttpClientWithProxy = "DownloadManagerHttpClientWithProxy";

        public const string HttpClientWithoutProxy = "DownloadManagerHttpClientWithoutProxy";
    }
}
