using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class ExtensionUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(ExtensionUtility));

        /// <summary>
        /// The domain of a "DOMAIN\user" entry; a value without a backslash is already the domain.
        /// </summary>
        public static string GetProxyDomain(this string value)
        {
            int index = value?.IndexOf('\\') ?? -1;
            return index < 0 ? value : value.Substring(0, index);
        }

        /// <summary>
        /// The user of a "DOMAIN\user" entry; a value without a backslash is already the user.
        /// </summary>
        public static string GetProxyUserName(this string value)
        {
            int index = value?.IndexOf('\\') ?? -1;
            return index < 0 ? value : value.Substring(index + 1);
        }

        public static SecureString ToSecureString(this string value)
        {
            var secureString = new SecureString();
            foreach (char character in value ?? string.Empty)
            {
                secureString.AppendChar(character);
            }

            secureString.MakeReadOnly();
            return secureString;
        }

        public static string SecureStrToString(this SecureString value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            IntPtr pointer = IntPtr.Zero;
            try
            {
                pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(pointer) ?? string.Empty;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>
        /// Decodes a URL-encoded string.
        /// </summary>
        public static string ToDecodedString(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : Uri.UnescapeDataString(value);
        }

        /// <summary>
        /// The full path with characters that a file name cannot hold replaced by '_'.
        /// </summary>
        public static string ToSafeFileName(this string path)
        {
            string fileName = string.Join("_", Path.GetFileName(path).Split(Path.GetInvalidFileNameChars()));
            string directory = Path.GetDirectoryName(path);
            return Path.GetFullPath(string.IsNullOrEmpty(directory) ? fileName : Path.Combine(directory, fileName));
        }

        /// <summary>
        /// The machine's service tag from the SMBIOS table; empty when it can't be read.
        /// </summary>
        public static string GetServiceTag()
        {
            try
            {
                return new WmiSmBios().GetSystemServiceTag();
            }
            catch (Exception ex)
            {
                Logger.Error("Service tag could not be read: " + ex.Message);
                return string.Empty;
            }
        }

        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool EqualsAny<T>(this T value, params T[] candidates)
        {
            return candidates != null && candidates.Contains(value);
        }

        public static bool GetBoolValueFromString(this string value, bool defaultValue)
        {
            return bool.TryParse(value, out bool result) ? result : defaultValue;
        }

        /// <summary>
        /// True for a rooted path with no invalid character and no parent-folder step.
        /// </summary>
        public static bool IsValidFilePath(this string path)
        {
            return !string.IsNullOrWhiteSpace(path)
                && path.IndexOfAny(Path.GetInvalidPathChars()) < 0
                && Path.IsPathRooted(path)
                && !path.Split('\\', '/').Contains("..");
        }

        public static T GetAsyncResult<T>(this Task<T> task)
        {
            return task.GetAwaiter().GetResult();
        }
    }
}
