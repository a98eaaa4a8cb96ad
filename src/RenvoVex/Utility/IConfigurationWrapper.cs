namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    /// <summary>
    /// The program's appSettings.
    /// </summary>
    public interface IConfigurationWrapper
    {
        string GetValue(string key);
    }
}
