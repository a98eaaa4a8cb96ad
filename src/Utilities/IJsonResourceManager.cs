namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Localized strings of one language file.
    /// </summary>
    public interface IJsonResourceManager
    {
        string GetLocalValue(string key);
    }
}
