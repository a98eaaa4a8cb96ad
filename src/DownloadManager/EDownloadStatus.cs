namespace Torritix.DordeTor.Client.DownloadManager
{
    /// <summary>
    /// Final state of a download, carried in ProgressEventArgs.Status.
    /// </summary>
    public enum EDownloadStatus
    {
        Completed,
        InvalidUrl,
        NoNetwork,
        InvalidPath,
        NotFound,
        Failed,
        Cancelled
    }
}
