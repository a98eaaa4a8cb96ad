namespace Torritix.DordeTor.Client.DownloadManager
{
    using System;

    public sealed class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Set while the download runs; the callers read only Status and Message.
        /// </summary>
        public int ProgressPercentage { get; set; }

        public double BytesReceived { get; set; }

        public double TotalBytes { get; set; }

        public string Message { get; set; }

        public EDownloadStatus Status { get; set; }
    }
}
