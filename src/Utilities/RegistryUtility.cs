/*
 * Reads values as strings from the 64-bit view of HKEY_LOCAL_MACHINE, with the agent's key as the
 * default subkey. A full path that starts with the HKEY_LOCAL_MACHINE prefix is cut down to its
 * subkey part, and any read failure is logged and gives null.
 */
using System;
using Microsoft.Win32;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities.Contracts;

namespace Torritix.DordeTor.Client.Utilities
{
    public class RegistryUtility : IRegistryUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(RegistryUtility));

        private const string AgentRegistryPath = "SOFTWARE\\Torritix\\DordeTorAgent";

        private const string LocalMachinePrefix = "HKEY_LOCAL_MACHINE\\";

        public RegistryKey GetBaseRegistryValue()
        {
            // The 64-bit view is requested explicitly, so a 32-bit process also reads the native
            // keys instead of the redirected 32-bit ones.
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        }

        public string GetPropertyValue(string propertyName, string registryPath)
        {
            string subKeyPath = registryPath ?? AgentRegistryPath;
            // For example, "HKEY_LOCAL_MACHINE\SOFTWARE\X" becomes "SOFTWARE\X", because
            // OpenSubKey takes a path relative to the base key.
            if (subKeyPath.StartsWith(LocalMachinePrefix, StringComparison.OrdinalIgnoreCase))
            {
                subKeyPath = subKeyPath.Substring(LocalMachinePrefix.Length);
            }

            try
            {
                using (RegistryKey key = GetBaseRegistryValue().OpenSubKey(subKeyPath))
                {
                    // A missing subkey gives a null key and a missing value gives a null object,
                    // so both end as null without an exception. Non-string values come back as
                    // their ToString text.
                    return key?.GetValue(propertyName)?.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error reading {propertyName} from {subKeyPath}: {ex.Message}");
                return null;
            }
        }
    }
}
