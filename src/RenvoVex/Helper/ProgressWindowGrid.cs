namespace Torritix.DordeTor.Client.RenvoVex.Helper
{
    /// <summary>
    /// The grids of the progress window, of which one is shown at a time.
    /// </summary>
    public enum ProgressWindowGrid
    {
        InstallStatus,
        ProxyDetails,
        ErrorOccured
    }
}
