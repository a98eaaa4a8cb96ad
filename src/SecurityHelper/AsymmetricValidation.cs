using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    public static class AsymmetricValidation
    {
        /// <summary>
        /// Logger property
        /// </summary>
        private static ILogger Logger = LogManager.GetLogger(typeof(AsymmetricValidation));

        /// <summary>
        /// Encrypt data using publicKey given in string format. This key is compressed by DBUtilSecurity.CreateAndStorePublicAndPrivateKeys and returned as string.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string EncryptDataInString(string key, string plainText)
        {
            try
            {
                //Extract xml string, keysize and public and private key xml separately.
                int keySize;
                // The key string is Base64 of UTF-8 text shaped as "size!xml". Encryption uses
                // only the public part of that XML.
                string publicKeyXml = GetKeyFromEncryptionString(key, out keySize);

                // The plain text goes in as UTF-8 and the cipher bytes come out as Base64.
                // DecryptDataInString undoes these steps in reverse order.
                return Convert.ToBase64String(EncryptDataInBytes(Encoding.UTF8.GetBytes(plainText), keySize, publicKeyXml));
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while encryption. " + ex.Message);
                // An empty string is the only failure signal. The exception is logged, not
                // rethrown.
                return string.Empty;
            }
        }


        /// <summary>
        /// Decrypt data using publicAndPrivateKey given in string format. This key is compressed by DBUtilSecurity.CreateAndStorePublicAndPrivateKeys and returned as string.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="cipherText"></param>
        /// <returns></returns>
        public static string DecryptDataInString(string key, string cipherText)
        {
            try
            {
                //Extract xml string, keysize and public and private key xml separately.
                int keySize;
                // Decryption needs the private parameters, so this key string must wrap the full
                // key XML, not the public-only one.
                string publicAndPrivateKeyXml = GetKeyFromEncryptionString(key, out keySize);

                byte[] plainData = DecryptDataInBytes(Convert.FromBase64String(cipherText), keySize, publicAndPrivateKeyXml);
                return Encoding.UTF8.GetString(plainData);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while decryption. " + ex.Message);
                // An empty string comes back both on failure and when the decrypted text was
                // itself empty.
                return string.Empty;
            }
        }

        /// <summary>
        /// Creates an array of bytes from the given string and signs the data using RSA and using SHA256 hashing algorithm.
        /// </summary>
        /// <param name="randomValidationValue"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] SignData(string randomValidationValue, string key)
        {
            try
            {
                //Extract xml string, keysize and public and private key xml separately.
                byte[] signData = null;
                int keySize;
                string publicAndPrivateKeyXml = GetKeyFromEncryptionString(key, out keySize);

                //A RSACryptoServiceProvider instance is created using keysize and imports the xmlstring.
                //Signing data- plainTextBytes are signed using RSA algorithm and using SHA256 hashing.
                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize);
                // Importing the XML replaces any key the constructor would make, so the key in use
                // has the size given by the XML.
                rsa.FromXmlString(publicAndPrivateKeyXml);
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(randomValidationValue);
                // Signing needs the private parameters. A public-only key makes this throw, which
                // ends in the empty array below.
                signData = rsa.SignData(plainTextBytes, SHA256.Create());
                return signData;
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while SignData. " + ex.Message);
                // Failure is signalled by an empty array, not null, so callers must test Length.
                return new byte[0];
            }
        }

        /// <summary>
        /// Creates an array of bytes from the given string and verifies the data using RSA and using SHA256 hashing algorithm.
        /// </summary>
        /// <param name="randomValidationValue"></param>
        /// <param name="key"></param>
        /// <param name="signData"></param>
        /// <returns></returns>
        public static bool VerifyData(string randomValidationValue, string key, byte[] signData)
        {
            try
            {
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(randomValidationValue);

                //Extract xml string, keysize and public and private key xml separately.
                int keySize;
                // A public-only key string is enough here. A full key string also verifies, since
                // only its public part is used.
                string publicKeyXml = GetKeyFromEncryptionString(key, out keySize);

                //A RSACryptoServiceProvider instance is created using keysize and imports the xmlstring.
                //Verifying data- plainTextBytes are verified using RSA algorithm and using SHA256 hashing.
                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize);
                rsa.FromXmlString(publicKeyXml);
                // Any failure, including an unparsable key, gives false, the same result as a
                // signature that does not match.
                return rsa.VerifyData(plainTextBytes, SHA256.Create(), signData);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while VerifyData. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Method to encrypt the data using the public key.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="keySize"></param>
        /// <param name="publicKeyXml"></param>
        /// <returns></returns>
        private static byte[] EncryptDataInBytes(byte[] data, int keySize, string publicKeyXml)
        {
            byte[] encryptedData = null;

            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize))
            {
                rsa.FromXmlString(publicKeyXml);
                // Passing true selects OAEP padding, which caps the input per call. With a
                // 2048-bit key and SHA-1 OAEP the limit is 256 - 2*20 - 2 = 214 bytes, and longer
                // data throws.
                encryptedData = rsa.Encrypt(data, true);
            }
            return encryptedData;
        }

        /// <summary>
        /// Method to decrypt the data using the public and private key.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="keySize"></param>
        /// <param name="publicAndPrivateKeyXml"></param>
        /// <returns></returns>
        private static byte[] DecryptDataInBytes(byte[] data, int keySize, string publicAndPrivateKeyXml)
        {
            byte[] plainData = null;
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize))
            {
                rsa.FromXmlString(publicAndPrivateKeyXml);
                // The padding flag must match EncryptDataInBytes, which also passes true. A
                // mismatch or the wrong key throws here.
                plainData = rsa.Decrypt(data, true);
            }
            return plainData;
        }

        /// <summary>
        /// This method takes the compressed encryption string and returns the actual key.
        /// </summary>
        /// <param name="rawkey"></param>
        /// <param name="keySize"></param>
        /// <returns></returns>
        private static string GetKeyFromEncryptionString(string rawkey, out int keySize)
        {
            keySize = 0;
            string xmlString = string.Empty;
            if (rawkey != null && rawkey.Length > 0)
            {
                // Text that is not valid Base64 throws here, outside the try below. The public
                // callers' catch blocks handle it.
                byte[] keyBytes = Convert.FromBase64String(rawkey);
                string decodedValue = Encoding.UTF8.GetString(keyBytes);

                // Without a '!' separator the key counts as absent, and an empty XML string is
                // returned with keySize 0.
                if (decodedValue.Contains('!'))
                {
                    // The decodedValue contains key in the name value pair format. First one is keysize and second string is the actual key.
                    string[] keyValue = decodedValue.Split(new char[] { '!' }, 2);
                    try
                    {
                        // Splitting with a count of 2 keeps any later '!' inside the XML part. For
                        // example, "2048!<RSAKeyValue>…" gives keySize 2048 and the XML after the
                        // first '!'.
                        keySize = Int32.Parse(keyValue[0]);
                        xmlString = keyValue[1];
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error occurred while GetKeyFromEncryptionString. " + ex.Message);
                        // A size that is not a whole number, as in "abc!<xml>", gives an empty key
                        // rather than an exception.
                        return string.Empty;
                    }
                }
            }
            return xmlString;
        }

        /// <summary>
        /// Generates and returns public and private key xml string.
        /// Generated keys are imported to a crypto service provider.
        /// </summary>
        /// <returns>Returns the generated public and private key xml string.</returns>
        public static string GenerateAndExportKeys(bool includePrivateKey = true)
        {
            string xmlString;
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048))
            {
                rsa.ExportParameters(includePrivateKey);
                // Passing true writes modulus, exponent and private parameters, while false writes
                // only modulus and exponent. The result is raw XML without the Base64 "size!"
                // wrapping, which is the form HashAndSignData and DecryptUsingRSAKey take.
                xmlString = rsa.ToXmlString(includePrivateKey);
            }
            return xmlString;
        }

        /// <summary>
        ///  Calculates hash of the given data and signs using the given signing key. 
        /// Returns signature as Base64 encoded string.
        /// </summary>
        /// <param name="dataToSign">data to be signed</param>
        /// <param name="signingKey">signing key in XML format</param>
        /// <returns>Base64 encoded signature</returns>
        public static string HashAndSignData(string dataToSign, string signingKey)
        {
            try
            {
                // The 2048 only sizes the provider before FromXmlString. The imported key sets the
                // size actually used.
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048))
                {
                    rsa.FromXmlString(signingKey);
                    byte[] byteDataToSign = Encoding.UTF8.GetBytes(dataToSign);
                    var sha256 = SHA256.Create();

                    // This is the same SHA-256 signing as SignData, but the key is raw XML and the
                    // signature comes back as Base64.
                    return Convert.ToBase64String(rsa.SignData(byteDataToSign, sha256));
                }
            }

            catch (Exception exception)
            {
                Logger.Error("Error occurred while signing. " + exception.Message);
                // Failure gives null here, unlike SignData, which returns an empty array.
                return null;
            }
        }

        /// <summary>
        /// Decrypts the given cypher text using the given RSA key and OAEP padding option if applicable.
        /// </summary>
        /// <param name="cipherTextToDecrypt"></param>
        /// <param name="rsaKeyXmlString"></param>
        /// <param name="useOaepPadding"></param>
        /// <returns></returns>
        public static string DecryptUsingRSAKey(byte[] cipherTextToDecrypt, string rsaKeyXmlString, bool useOaepPadding)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048))
                {
                    rsa.FromXmlString(rsaKeyXmlString);
                    // useOaepPadding must match how the data was encrypted. Passing true pairs
                    // with EncryptDataInBytes.
                    byte[] plainText = rsa.Decrypt(cipherTextToDecrypt, useOaepPadding);
                    return Encoding.UTF8.GetString(plainText);
                }
            }
            catch (Exception exception)
            {
                Logger.Error("Error occurred while decrypting- " + exception.Message);
                // Null is returned for any failure, including the wrong padding flag or the wrong
                // key.
                return null;
            }
        }
    }
}
