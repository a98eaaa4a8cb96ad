/*
 * Keeps an unfinished download at the target path plus ".partial" and renames it onto the target
 * once the download is complete.
 */
using System.IO;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public class PartialFileManager : IPartialFileManager
    {
        private const string PartialExtension = ".partial";

        public long GetDownloadedLength(string downloadPath)
        {
            var partialFile = new FileInfo(downloadPath + PartialExtension);
            return partialFile.Exists ? partialFile.Length : 0;
        }

        public Stream OpenPartialFile(string downloadPath, bool append)
        {
            // Append continues after the bytes already there, while Create truncates any old
            // partial file.
            return new FileStream(downloadPath + PartialExtension, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.None);
        }

        public void CompletePartialFile(string downloadPath)
        {
            // File.Move throws when the destination exists, so an old target is deleted first.
            if (File.Exists(downloadPath))
            {
                File.Delete(downloadPath);
            }

            File.Move(downloadPath + PartialExtension, downloadPath);
        }
    }
}
