namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// All the FileuploadServices Error Codes. 5000+
    /// </summary>
    public enum EFileUploadError
    {
        /// <summary>
        /// File Size Exceeded
        /// </summary>
        FileSizeExceeded = 5002,
        /// <summary>
        /// File Upload Failed
        /// </summary>
        UploadFailed = 5003
    }
}
