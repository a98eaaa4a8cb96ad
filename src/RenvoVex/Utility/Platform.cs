namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    /// <summary>
    /// Brand of the machine, which picks the style dictionary.
    /// </summary>
    public enum Platform
    {
        Torritix,
        Alienware
    }
}
