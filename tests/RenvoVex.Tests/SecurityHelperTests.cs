/*
 * Tests the SecurityHelper classes. EncryptionDecryption is checked for key-bound string
 * encryption, tamper handling and GUID derivation. AsymmetricValidation is checked for RSA key
 * export, encryption and signing. CertificateUtility is checked for URL allow-lists, server and
 * file certificate checks and reading key XML, and HashUtility for file and string hashes. RSA
 * tests pass keys through ToKeyString, which turns key XML into the Base64 form those methods
 * take, and through ToPublicXml, which drops the private parameters. URL and server checks depend
 * on the applicationSettings.json written by TestEnvironment.UseBuild and on the authority
 * TestServer trusts.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Torritix.DordeTor.Client.SecurityHelper;
using Xunit;

namespace Torritix.DordeTor.Client.Tests
{
    public class SecurityHelperTests
    {
        /// <summary>
        /// Thirty-two characters long; EncryptString rejects a nine-character key by returning
        /// null.
        /// </summary>
        private const string Key = "0123456789ABCDEF0123456789ABCDEF";

        [Fact]
        public void EncryptedStringDecryptsWithTheSameKeysOnly()
        {
            var encryption = new EncryptionDecryption();

            string cipher = encryption.EncryptString("proxy secret", Key);
            // The third argument becomes part of the key material: this cipher decrypts only when
            // the same value is passed again.
            string userCipher = encryption.EncryptString("proxy secret", Key, "SERVICETAG");

            // The decoded Base64 starts with an EncryptionType tag byte, so the output is a
            // wrapper around the encrypted data.
            Assert.Equal((byte)EncryptionType.Rijndael256, Convert.FromBase64String(cipher)[0]);
            Assert.Equal("proxy secret", encryption.DecryptString(cipher, Key));
            Assert.Equal("proxy secret", encryption.DecryptString(userCipher, Key, "SERVICETAG"));
            // A wrong key doesn't throw here; the result just isn't the plaintext.
            Assert.NotEqual("proxy secret", encryption.DecryptString(cipher, "FEDCBA9876543210FEDCBA9876543210"));
            Assert.NotEqual("proxy secret", encryption.DecryptString(userCipher, Key));
            Assert.Null(encryption.EncryptString("proxy secret", "short key"));
        }

        [Fact]
        public void AlteredCipherTextGivesNull()
        {
            var encryption = new EncryptionDecryption();
            byte[] wrapper = Convert.FromBase64String(encryption.EncryptString("proxy secret", Key));

            // XOR with 0xFF flips every bit of the last byte; DecryptString reports the changed
            // wrapper as null rather than throwing.
            wrapper[wrapper.Length - 1] ^= 0xFF;
            Assert.Null(encryption.DecryptString(Convert.ToBase64String(wrapper), Key));

            // Replacing the leading tag byte also gives null.
            wrapper[0] = 0x7F;
            Assert.Null(encryption.DecryptString(Convert.ToBase64String(wrapper), Key));
        }

        [Fact]
        public void GenerateGuidHashesTheValue()
        {
            var encryption = new EncryptionDecryption();

            string guid = encryption.GenerateGuid("ABC1234");

            // The same input always gives the same result, and different inputs give different
            // results.
            Assert.Equal(guid, encryption.GenerateGuid("ABC1234"));
            Assert.NotEqual(guid, encryption.GenerateGuid("XYZ9876"));
            // A 7-character input gives 23 characters and a 40-character input gives 95, so the
            // output length follows the input length; a blank input gives an empty string.
            Assert.Equal(8 * 3 - 1, guid.Length);
            Assert.Equal(32 * 3 - 1, encryption.GenerateGuid(new string('A', 40)).Length);
            Assert.Equal(string.Empty, encryption.GenerateGuid(" "));
        }

        [Fact]
        public void RsaKeysEncryptAndDecrypt()
        {
            string privateKeyXml = AsymmetricValidation.GenerateAndExportKeys();
            // This call generates a second, unrelated pair, so its public XML can't decrypt for
            // privateKeyXml. The matching public key is derived from the private XML below
            // instead.
            string publicKeyXml = AsymmetricValidation.GenerateAndExportKeys(false);
            string privateKey = ToKeyString(privateKeyXml);
            string publicKey = ToKeyString(ToPublicXml(privateKeyXml));

            Assert.DoesNotContain("<D>", publicKeyXml);
            string cipher = AsymmetricValidation.EncryptDataInString(publicKey, "validation value");

            Assert.Equal("validation value", AsymmetricValidation.DecryptDataInString(privateKey, cipher));
            // Decrypting with another pair's private key returns an empty string instead of
            // throwing.
            Assert.Equal(string.Empty, AsymmetricValidation.DecryptDataInString(ToKeyString(AsymmetricValidation.GenerateAndExportKeys()), cipher));
            // DecryptUsingRSAKey takes raw cipher bytes and plain key XML, not the ToKeyString
            // form.
            Assert.Equal("validation value", AsymmetricValidation.DecryptUsingRSAKey(Convert.FromBase64String(cipher), privateKeyXml, true));
        }

        [Fact]
        public void RsaSignaturesVerifyOnlyTheSignedData()
        {
            string privateKeyXml = AsymmetricValidation.GenerateAndExportKeys();
            string publicKeyXml = ToPublicXml(privateKeyXml);

            byte[] signature = AsymmetricValidation.SignData("random value", ToKeyString(privateKeyXml));

            Assert.True(AsymmetricValidation.VerifyData("random value", ToKeyString(publicKeyXml), signature));
            // The same signature fails for different data.
            Assert.False(AsymmetricValidation.VerifyData("other value", ToKeyString(publicKeyXml), signature));

            // HashAndSignData takes plain XML and returns Base64. The check below with
            // RSACryptoServiceProvider and SHA256 shows it is an RSA SHA-256 signature over the
            // UTF-8 bytes.
            string hashSignature = AsymmetricValidation.HashAndSignData("payload", privateKeyXml);
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(publicKeyXml);
                Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes("payload"), SHA256.Create(), Convert.FromBase64String(hashSignature)));
            }

            // Unparsable key XML yields null rather than an exception.
            Assert.Null(AsymmetricValidation.HashAndSignData("payload", "not a key"));
        }

        [Fact]
        public void IsValidUrlTakesHttpsAddressesOfTheEnvironmentsDomains()
        {
            var certificateUtility = new CertificateUtility();
            try
            {
                // UseBuild rewrites applicationSettings.json, which IsValidUrl reads to choose its
                // allow-list.
                TestEnvironment.UseBuild("DEV");
                Assert.True(certificateUtility.IsValidUrl("https://dl.repairdesk.example/catalog.cab"));
                Assert.True(certificateUtility.IsValidUrl("https://downloads.torritix.com/a.cab"));
                Assert.False(certificateUtility.IsValidUrl("http://downloads.torritix.com/a.cab"));
                // A host that only begins with an allowed domain is refused, as is plain http, so
                // the match isn't a simple prefix test.
                Assert.False(certificateUtility.IsValidUrl("https://torritix.com.evil.example/a.cab"));
                Assert.False(certificateUtility.IsValidUrl("not an address"));

                TestEnvironment.UseBuild("PROD");
                // The PROD list lacks the DEV-only host but keeps the production download domain.
                Assert.False(certificateUtility.IsValidUrl("https://dl.repairdesk.example/catalog.cab"));
                Assert.True(certificateUtility.IsValidUrl("https://downloads.torritix.com/a.cab"));
            }
            finally
            {
                // Puts DEV back, because TestServer.Start also writes DEV and later tests expect
                // it.
                TestEnvironment.UseBuild("DEV");
            }
        }

        [Fact]
        public void ServerCertificateNeedsAnAllowedName()
        {
            // Touching Instance runs TestServer.Start, which trusts the test authority before any
            // chain is built.
            _ = TestServer.Instance;
            var certificateUtility = new CertificateUtility();

            Assert.True(certificateUtility.ValidateUrlCertificate(new X509Certificate2(Path.Combine(TestServer.DataFolder, "server.pfx"), string.Empty), SslPolicyErrors.None));
            // The authority's own certificate fails even with no SSL policy errors, so the
            // certificate's name is checked as well.
            Assert.False(certificateUtility.ValidateUrlCertificate(new X509Certificate2(Path.Combine(TestServer.DataFolder, "ca.crt")), SslPolicyErrors.None));
        }

        [Fact]
        public void RsaKeyPartsAreReadFromTheXml()
        {
            var certificateUtility = new CertificateUtility();
            const string xml = "<RSAKeyValue><Modulus>bW9kdWx1cw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

            // Element text comes back as-is; a missing element or null XML gives an empty string.
            Assert.Equal("AQAB", certificateUtility.GetExponent(xml));
            Assert.Equal("bW9kdWx1cw==", certificateUtility.GetModulus(xml));
            Assert.Equal(string.Empty, certificateUtility.GetModulus("<RSAKeyValue />"));
            Assert.Equal(string.Empty, certificateUtility.GetExponent(null));
        }

        [Fact]
        public void HashesOfFilesAndStrings()
        {
            string file = Path.Combine(TestEnvironment.NewFolder(), "package.msi");
            File.WriteAllText(file, "abc");

            // GetHashFromFile returns the expected upper-case hex digest of the three bytes
            // written; a missing file gives null.
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", HashUtility.GetHashFromFile(file));
            Assert.Null(HashUtility.GetHashFromFile(file + ".missing"));
            // The string hash of the same text starts differently from the file hash. Null input
            // gives an empty string.
            Assert.StartsWith("186120", HashUtility.GetHashFromString("abc"));
            Assert.Equal(string.Empty, HashUtility.GetHashFromString(null));
        }

        [Fact]
        public void UnsignedFileIsRefused()
        {
            string file = Path.Combine(TestEnvironment.NewFolder(), "package.msi");
            File.WriteAllBytes(file, new byte[] { 0x4D, 0x5A, 0x00 });

            Assert.False(new CertificateUtility().ValidateFileCertificate(file));
            // Both a file without a signature and a missing file give false instead of throwing.
            Assert.False(new CertificateUtility().ValidateFileCertificate(file + ".missing"));
        }

        private static string ToKeyString(string keyXml)
        {
            // Prefixes the key XML with a fixed marker, then Base64-encodes the UTF-8 bytes.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes("2048!" + keyXml));
        }

        private static string ToPublicXml(string privateKeyXml)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(privateKeyXml);
                // Passing false leaves out the private parameters, so the output holds only the
                // modulus and exponent.
                return rsa.ToXmlString(false);
            }
        }
    }
}
