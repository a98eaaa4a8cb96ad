using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Cryptography;


namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// This utility class encapsulates all matters related to manipulating the hash.
    /// </summary>
    public static class HashUtility
    {
        /// <summary>
        /// This method will provide the hash code for the specified file.
        /// </summary>
        /// <param name="fileName">Full path of the file</param>
        /// <returns>Hash code of file content</returns>
        public static string? GetHashFromFile(string fileName)
        {
            // The result is 64 uppercase hex characters, or null when the file does not exist.
            string? hash = null;

            if (File.Exists(fileName))
            {
                using var sha = SHA256.Create();
                using var stream = new BufferedStream(File.OpenRead(fileName));
                hash = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }

            return hash;
        }

        /// <summary>
        /// Get the hash of a string
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>Returns a 32 byte hash code</returns>
        public static string GetHashFromString(string value)
        {
            StringBuilder hashValue = new StringBuilder();

            try
            {
                using SHA256 sha256 = SHA256.Create();
                // Each byte is appended as a decimal number with no separator. Example: 0x0A, 0xFF
                // gives "10255". The length varies, so this does not match GetHashFromFile's hex
                // format. A null value throws and gives empty.
                sha256.ComputeHash(Encoding.UTF8.GetBytes(value)).ToList().ForEach(x => hashValue.Append(x));

                return hashValue.ToString();
            }
            catch(Exception) 
            {
                return string.Empty;
            }
        }
    }
}
