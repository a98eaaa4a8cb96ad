using Microsoft.Win32;

namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// Reads the local machine registry.
    /// </summary>
    public interface IRegistryUtility
    {
        /// <summary>
        /// Gives a value of the agent key when registryPath is null, else of the key that
        /// registryPath names, relative to the local machine or starting with HKEY_LOCAL_MACHINE;
        /// null when absent.
        /// </summary>
        string GetPropertyValue(string propertyName, string registryPath);

        /// <summary>
        /// Gives the local machine base key.
        /// </summary>
        RegistryKey GetBaseRegistryValue();
    }
}
