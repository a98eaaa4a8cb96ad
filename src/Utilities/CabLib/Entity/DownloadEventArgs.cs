using System;

namespace Torritix.DordeTor.Client.Utilities.CabLib.Entity
{
    /// <summary>
    /// DownloadEventArgs class
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        /// <summary>
        /// Download progress
        /// </summary>
        public DownloadProgress DownloadProgress { get; set; }

        /// <summary>
        /// Present FilenName
        /// </summary>
        public string PresentFileName { get; set; }


        /// <summary>
        ///  Present File Number
        /// </summary>
        public int PresentFileNumber { get; set; }


        /// <summary>
        /// Total File
        /// </summary>
        public int TotalFiles { get; set; }


        /// <summary>
        ///  Present File Bytes Processed
        /// </summary>
        public long PresentFileBytesProcessed { get; set; }


        /// <summary>
        /// Present File Total Byte
        /// </summary>
        public long PresentFileTotalBytes { get; set; }


        /// <summary>
        /// Present Archive Name
        /// </summary>
        public string PresentArchiveName { get; set; }


        /// <summary>
        /// Present Archive Number
        /// </summary>
        public short PresentArchiveNumber { get; set; }


        /// <summary>
        /// Total folders
        /// </summary>
        public short TotalFolders { get; set; }


        /// <summary>
        /// Current Download bytesProcessed
        /// </summary>
        public long CurrentDownloadBytesProcessed { get; set; }


        /// <summary>
        /// Current Download bytes
        /// </summary>
        public long CurrentDownloadTotalBytes { get; set; }


        /// <summary>
        /// Download bytesProcessed
        /// </summary>
        public long DownloadBytesProcessed { get; set; }


        /// <summary>
        /// Dowload bytes
        /// </summary>
        public long TotalDownloadBytes { get; set; }
    }
}
