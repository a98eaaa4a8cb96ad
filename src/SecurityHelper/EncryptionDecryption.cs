using Torritix.DordeTor.Client.Logger;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Class that contains definition of different encryption/decryption functions
    /// </summary>
    public class EncryptionDecryption : IEncryptionDecryption
    {
        // AES-256-CFB Encryption        
        #region AES-256-CFB
        private static readonly EncryptionType Encryptor = EncryptionType.Rijndael256;

        /// <summary>
        /// The first byte of the ciphertext must equal this value, or decryption stops before any
        /// hashing.
        /// </summary>
        private static EncryptionType Decryptor = EncryptionType.Rijndael256;

        // Some constants to keep the functions readable...
        private const int IvLength = 16;
        /// <summary>
        /// SHA1HashLength and SHA256HashLength give the hash field's size in the wrapper. The 32 in
        /// SHA256HashLength also serves as the required key length in bytes.
        /// </summary>
        private const int SHA1HashLength = 20;
        private const int SHA256HashLength = 32;

        private int retryCountRandomNumber;
        #endregion

        private readonly ILogger Logger = LogManager.GetLogger(typeof(EncryptionDecryption));

        /// <summary>
        /// The output is Base64 of [1 version byte][16-byte IV][32-byte SHA-256 of the
        /// ciphertext][ciphertext]. Empty input or key gives null, not an exception.
        /// </summary>
        public string EncryptString(string plainText, string key, string userKey = null)
        {
            try
            {
                if (string.IsNullOrEmpty(plainText) || string.IsNullOrEmpty(key))
                {
                    Logger.Debug("Cannot encrypt an empty string!");
                    return null;
                }

                byte[] sharedKey = Encoding.UTF8.GetBytes(key);

                // Length is measured in UTF-8 bytes, so a 32-character key containing non-ASCII
                // characters is rejected.
                if (sharedKey.Length != SHA256HashLength)
                {
                    Logger.Error("The key used for this algorithm must be 32-bits");
                    return null;
                }

                if (!string.IsNullOrEmpty(userKey))
                {
                    var userKeyBytes = Encoding.UTF8.GetBytes(userKey);
                    // This overwrites bytes of the shared key in place. The same userKey must
                    // therefore be passed to decrypt.
                    MergeKeys(sharedKey, userKeyBytes);
                }

                // Convert our string into a byte array so the encryption library has an easier time with it...
                byte[] uncryptedBlock = Encoding.UTF8.GetBytes(plainText);

                byte[] cryptedBlock = EncryptBlock(uncryptedBlock, sharedKey, out byte[] iv);

                if (cryptedBlock.Length == 0)
                {
                    return null;
                }

                // This is our validation hash.
                byte[] hash = CalculatedHash(cryptedBlock);

                using var ms = new MemoryStream(cryptedBlock.Length + IvLength + 1);
                using var writer = new BinaryWriter(ms);
                // First, we save the version number in our key block
                writer.Write((byte)Encryptor);

                // Then we save the Initialization Vector
                writer.Write(iv);

                // Then we save our validation hash
                writer.Write(hash);

                // Lastly, we write the encrypted block of data into the memory stream
                writer.Write(cryptedBlock);

                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception ex)
            {
                Logger.Error($"Error occured while encrypting {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// This reverses EncryptString. Any mismatch, bad Base64 or malformed wrapper gives null.
        /// </summary>
        public string DecryptString(string cipherText, string key, string userKey = null)
        {
            try
            {
                if (string.IsNullOrEmpty(cipherText))
                {
                    Logger.Debug("Cannot decrypt an empty string!");
                    return null;
                }

                if (key.Length != SHA256HashLength)
                {
                    Logger.Error("The key used for this algorithm must be 32 bytes");
                    return null;
                }

                byte[] sharedKey = Encoding.UTF8.GetBytes(key);
                if (!string.IsNullOrEmpty(userKey))
                {
                    var userKeyBytes = Encoding.UTF8.GetBytes(userKey);
                    MergeKeys(sharedKey, userKeyBytes);
                }
                byte[] encryptedBytes = Convert.FromBase64String(cipherText);

                // Basic pre-flight checks...
                if (encryptedBytes[0] != (int)Decryptor)
                {
                    Logger.Error("The specified string was not encrypted using Rijndael256");
                    return null;
                }

                byte[] iv = new byte[IvLength];
                byte[] hash = new byte[SHA256HashLength];
                // Example: a 60-byte wrapper gives 60-16-32-1 = 11 ciphertext bytes. Input shorter
                // than 49 bytes makes this size negative, which throws into the catch.
                byte[] crypted = new byte[encryptedBytes.Length - IvLength - SHA256HashLength - 1];

                // Extract our IV, our original hash and our encrypted block from the wrapper...
                Array.Copy(encryptedBytes, 1, iv, 0, IvLength);
                // The layout is: IV at bytes 1-16, hash at 17-48, ciphertext from 49.
                Array.Copy(encryptedBytes, IvLength + 1, hash, 0, SHA256HashLength);
                Array.Copy(encryptedBytes, IvLength + SHA256HashLength + 1, crypted, 0, crypted.Length);

                // Compute a new hash
                byte[] newlyCalculatedHash = CalculatedHash(crypted);

                // And compare it with our original result to make sure the encrypted block has not been tampered with (and somehow passes the SymmetricKey validation)
                for (int i = 0; i < SHA256HashLength; i++)
                {
                    // The hash is compared in full before DecryptBlock runs, so altered ciphertext
                    // is never decrypted.
                    if (hash[i] != newlyCalculatedHash[i])
                    {
                        Logger.Error("The SHA-1 hash of the block does not match what the encryptor calculated.  The encrypted block is corrupt!");
                        return null;
                    }
                }

                // Decode our encrypted array
                byte[] decryptedBytes = DecryptBlock(crypted, sharedKey, iv);

                return (decryptedBytes.Length == 0) ? null : Encoding.UTF8.GetString(decryptedBytes);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error occured while decrypting {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// This reads the same wrapper with a 20-byte SHA-1 hash, so the ciphertext starts at byte
        /// 37 instead of 49.
        /// </summary>
        public string DecryptStringUsingSHA1(string cipherText, string key, string userKey = null)
        {
            try
            {
                if (string.IsNullOrEmpty(cipherText))
                {
                    Logger.Debug("Cannot decrypt an empty string!");
                    return null;
                }

                if (key.Length != SHA256HashLength)
                {
                    Logger.Error("The key used for this algorithm must be 32 bytes");
                    return null;
                }

                byte[] sharedKey = Encoding.UTF8.GetBytes(key);

                if (!string.IsNullOrEmpty(userKey))
                {
                    var userKeyBytes = Encoding.UTF8.GetBytes(userKey);
                    MergeKeys(sharedKey, userKeyBytes);
                }

                byte[] encryptedBytes = Convert.FromBase64String(cipherText);

                // Basic pre-flight checks...
                if (encryptedBytes[0] != (int)Decryptor)
                {
                    Logger.Error("The specified string was not encrypted using Rijndael256");
                    return null;
                }

                byte[] iv = new byte[IvLength];
                byte[] hash = new byte[SHA1HashLength];
                byte[] crypted = new byte[encryptedBytes.Length - IvLength - SHA1HashLength - 1];

                // Extract our IV, our original hash and our encrypted block from the wrapper...
                Array.Copy(encryptedBytes, 1, iv, 0, IvLength);
                Array.Copy(encryptedBytes, IvLength + 1, hash, 0, SHA1HashLength);
                Array.Copy(encryptedBytes, IvLength + SHA1HashLength + 1, crypted, 0, crypted.Length);

                // Compute a new hash
                byte[] newlyCalculatedHash;
                using (SHA1 sha1 = SHA1.Create())
                {
                    newlyCalculatedHash = sha1.ComputeHash(crypted);
                }

                // And compare it with our original result to make sure the encrypted block has not been tampered with (and somehow passes the Symmetric Key validation)
                for (int i = 0; i < SHA1HashLength; i++)
                {
                    if (hash[i] != newlyCalculatedHash[i])
                    {
                        Logger.Error("The SHA-1 hash of the block does not match what the encryptor calculated.  The encrypted block is corrupt!");
                        return null;
                    }
                }

                // Decode our encrypted array
                byte[] decryptedBytes = DecryptBlock(crypted, sharedKey, iv);

                return (decryptedBytes.Length == 0) ? null : Encoding.UTF8.GetString(decryptedBytes);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error occured while decrypting {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Generate random number for encryption key, vector and json file decryption key.
        /// </summary>
        /// <returns>the generated random number</returns>
        public string GenerateRandomSecureKey()
        {
            if (retryCountRandomNumber <= 1)
            {
                try
                {
                    using Aes aesManaged = Aes.Create();
                    aesManaged.GenerateIV();
                    aesManaged.GenerateKey();
                    aesManaged.KeySize = 192;
                    return Convert.ToBase64String(aesManaged.Key);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Generate Random Number Failed with exception : {ex.Message} .Retrying the generation");
                    retryCountRandomNumber++;
                    GenerateRandomSecureKey();
                }
            }
            else
            {
                Logger.Error("Generate Random Number Failed more than once. The DordeTorapplication won't function as expecetd without the key");
            }

            return string.Empty;
        }

        /// <summary>
        /// This function will generate the guid based on the value provided. If value is not provided then guid will also not be generated.
        /// </summary>
        /// <param name="value">string which will be hashed in the guid</param>
        /// <returns>guid</returns>
        public string GenerateGuid(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            byte[] valueBytes = Encoding.UTF8.GetBytes(value);
            return BitConverter.ToString(CalculatedHash(valueBytes), 0, Math.Min(valueBytes.Length + 1, SHA256HashLength));
        }

        /// <summary>
        /// This function will encrypt using aes algorithm and shift the encrypted bytes to the length of key length incase the length does not match.
        /// </summary>
        /// <param name="input">input string to be encrypted</param>
        /// <param name="key">key for encryption</param>
        /// <param name="iv">out parameter initiaization vector</param>
        /// <returns>aes encrypted string</returns>
        private byte[] EncryptBlock(byte[] input, byte[] key, out byte[] iv)
        {
            if (input == null || input.Length < 1)
            {
                Logger.Debug("Cannot encrypt an empty block!");
                iv = null;
                return new byte[1];
            }

            byte[] encryptedBytes;

            using (Aes encryptor = Aes.Create())
            {
                encryptor.BlockSize = 128;
                encryptor.Mode = CipherMode.CFB;
                // An 8-bit feedback size, together with the mode and padding set here, must match
                // DecryptBlock exactly, or decryption fails or returns garbage.
                encryptor.FeedbackSize = 8;
                encryptor.Padding = PaddingMode.PKCS7;

                // A fresh random IV is made for each call and returned to the caller, which stores
                // it in the wrapper.
                encryptor.GenerateIV();
                iv = encryptor.IV;

                using ICryptoTransform transform = encryptor.CreateEncryptor(key, iv);
                using var ms = new MemoryStream();
                using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                }

                encryptedBytes = ms.ToArray();
            }

            return encryptedBytes;
        }

        /// <summary>
        /// This function is used to merge keys
        /// </summary>
        /// <param name="key">key to be merged</param>
        /// <param name="secureKey">key used for merging</param>
        private static void MergeKeys(byte[] key, byte[] secureKey)
        {
            // userKey byte i lands at index 11+2i. Eleven bytes fill 11, 13 … 31. A twelfth byte
            // would index 33, and the exception makes the caller return null.
            int j = 11;
            foreach (var t in secureKey)
            {
                key[j] = t;
                j += 2;
            }
        }

        /// <summary>
        /// This function is used for decryption using private key.
        /// </summary>
        /// <param name="encryptedBytes">encrypted block</param>
        /// <param name="key">byte[] array</param>
        /// <param name="iv">byte[] encoded with whatever encoding the string was encoded with</param>
        /// <returns>decrypted Block</returns>
        private byte[] DecryptBlock(byte[] encryptedBytes, byte[] key, byte[] iv)
        {
            if (encryptedBytes == null || encryptedBytes.Length < 1)
            {
                Logger.Debug("Cannot decrypt an empty block!");
                return new byte[1];
            }

            // A wrong key length yields a single zero byte instead of an exception.
            if (key.Length != SHA256HashLength)
            {
                Logger.Error("The key used for this algorithm must be 256-bits");
                return new byte[1];
            }

            using Aes decryptor = Aes.Create();
            decryptor.BlockSize = 128;
            decryptor.Mode = CipherMode.CFB;
            decryptor.FeedbackSize = 8;
            decryptor.Padding = PaddingMode.PKCS7;

            using ICryptoTransform transform = decryptor.CreateDecryptor(key, iv);
            using var ms = new MemoryStream();
            using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
            {
                cs.Write(encryptedBytes, 0, encryptedBytes.Length);
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Function to calculate the hash of the encrypted block
        /// </summary>
        private static byte[] CalculatedHash(byte[] encryptedBlock)
        {
            byte[] hash;
            using (SHA256 sha256 = SHA256.Create())
            {
                hash = sha256.ComputeHash(encryptedBlock);
            }
            return hash;
        }
    }
}
