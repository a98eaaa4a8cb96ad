using System.IO;

namespace Torritix.DordeTor.Client.DownloadManager
{
    /// <summary>
    /// Keeps a download in a partial file beside its target until it is complete, so that an
    /// interrupted download resumes from where it stopped.
    /// </summary>
    public interface IPartialFileManager
    {
        /// <summary>
        /// Bytes already downloaded for the target.
        /// </summary>
        long GetDownloadedLength(string downloadPath);

        /// <summary>
        /// Opens the partial file of the target, appending or starting over.
        /// </summary>
        Stream OpenPartialFile(string downloadPath, bool append);

        /// <summary>
        /// Moves the finished partial file onto the target.
        /// </summary>
        void CompletePartialFile(string downloadPath);
    }
}
