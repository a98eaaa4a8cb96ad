namespace Torritix.DordeTor.Client.Utilities.CabLib.Entity
{
    /// <summary>
    /// Stage of a cabinet extraction, carried by DownloadEventArgs.
    /// </summary>
    public enum DownloadProgress
    {
    }
}
