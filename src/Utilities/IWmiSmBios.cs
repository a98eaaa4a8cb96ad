namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Reads the machine's SMBIOS table.
    /// </summary>
    public interface IWmiSmBios
    {
        string GetSystemServiceTag();
    }
}
