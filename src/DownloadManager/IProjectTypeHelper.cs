namespace Torritix.DordeTor.Client.DownloadManager
{
    /// <summary>
    /// Project type and install id sent with each download request.
    /// </summary>
    public interface IProjectTypeHelper
    {
        string FetchProjectType();

        string GetInstallId();
    }
}
