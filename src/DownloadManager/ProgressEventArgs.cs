namespace Torritix.DordeTor.Client.DownloadManager
{
    using System;

    public sealed class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Not set or read by the code shown; only Status and Message are read.
        /// </summary>
        public int ProgressPercentage { get; set; }

        public double BytesReceived { get; set; }

        public double TotalBytes { get; set; }

        public string Message { get; set; }

        public EDownloadStatus Status { get; set; }
    }
}
