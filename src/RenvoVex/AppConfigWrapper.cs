/*
 * Reads appSettings entries from the application configuration file for code that takes an
 * IConfigurationWrapper.
 */
using Torritix.DordeTor.Client.RenvoVex.Utility;
using System.Configuration;
using System.Linq;

namespace Torritix.DordeTor.Client.RenvoVex
{
    public class AppConfigWrapper : IConfigurationWrapper
    {
        public string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public bool HasKey(string key)
        {
            // Key matching ignores case, and a null key throws from ToUpperInvariant.
            return ConfigurationManager.AppSettings.AllKeys.Select(x => x.ToUpperInvariant()).Contains(key.ToUpperInvariant());
        }
    }
}
