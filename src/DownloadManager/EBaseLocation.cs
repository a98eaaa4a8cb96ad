namespace Torritix.DordeTor.Client.DownloadManager
{
    /// <summary>
    /// Base folder of a download target: %TEMP%\DordeTorAgent or %ProgramData%\torritix\DordeTor.
    /// </summary>
    public enum EBaseLocation
    {
        Temp,
        ProgramData
    }
}
