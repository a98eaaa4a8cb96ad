using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Two checks live here: Authenticode trust plus signer-name match for files, and domain and
    /// certificate-name match for HTTPS. Each check picks its allow-list by IsProdEnvironment.
    /// </summary>
    public class CertificateUtility : ICertificateUtility
    {
        /// <summary>
        /// CN List for non production environment
        /// </summary>
        internal static readonly List<string> CnNonProductionList = new List<string> { ".torritix.com", ".microsoft.com", ".google.com", ".repairdesk.example", "do_not_trust_fiddlerroot" };

        /// <summary>
        /// CN List for production environment
        /// </summary>
        internal static readonly List<string> CnProductionList = new List<string> { ".torritix.com", ".microsoft.com" };

        /// <summary>
        /// WinVerifyTrust option values.
        /// </summary>        
        const int WTD_UI_NONE = 2;
        const int WTD_REVOKE_NONE = 0;
        const int WTD_REVOKE_WHOLECHAIN = 1;
        //the file for which the trust is checked
        const int WTD_CHOICE_FILE = 1;

        /// <summary>
        /// invalid handle value
        /// </summary>            
        static readonly IntPtr INVALID_HANDLE_VALUE = new(-1);

        /// <summary>
        /// Possible actions
        /// </summary>            
        static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

        /// <summary>
        /// Gets a value indicating whether [skip revocation check].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [skip revocation check]; otherwise, <c>false</c>.
        /// </value>
        public static bool CanSkipRevocationCheck { get; set; } = false;

        /// <summary>Gets a value indicating whether this instance is production environment.</summary>
        /// <value>
        /// <c>true</c> if this instance is production environment; otherwise, <c>false</c>.</value>
        /// 
        public static bool IsProdEnvironment
        {
            // The file is read again on every access, so a change to it applies from the next
            // check onward.
            get
            {
                // The path is relative, so it resolves against the process's current directory,
                // not the executable's folder.
                try
                {
                    // A JSON "null" gives a null object here. The dereference below then throws
                    // and lands in the catch.
                    var appSettings = System.Text.Json.JsonSerializer.Deserialize<AppSettingConfig>(File.ReadAllText("applicationSettings.json"));
                    // When Build is absent or null, this is false, so the non-production lists
                    // apply.
                    return string.Equals("PROD", appSettings.Build, StringComparison.InvariantCultureIgnoreCase);
                }
                catch (Exception)
                {
                    // A missing or unreadable settings file falls back to production, the stricter
                    // lists.
                    return true;
                }
            }
        }

        /// <summary>
        /// These are signer names for ValidateCertificateSubject. A match is either exact, or the
        /// name followed by a space and more text.
        /// </summary>
        private static readonly List<string> microsoftAndTorritixCertificateSubject = new() { "Microsoft Corporation",
            "Torritix Inc.", "Torritix Inc", "Torritix Technologies Inc."};

        /// <summary>
        /// Entries keep their leading dot, so EndsWith accepts only subdomains. "a.torritix.com"
        /// passes, but "torritix.com" and "xtorritix.com" do not.
        /// </summary>
        private static List<string> nonProductionDomainList = new()
        {
            ".torritix.com",
            ".torritix.ca",
            ".torritix.com.mx",
            ".torritix.com.br",
            ".torritix.com.pr",
            ".torritix.com.ar",
            ".repairdesk.example",
            ".microsoft.com"
        };

        private static List<string> productionDomainList = new()
        {
            ".torritix.com",
            ".torritix.ca",
            ".torritix.com.mx",
            ".torritix.com.br",
            ".torritix.com.pr",
            ".torritix.com.ar",
            ".microsoft.com"
        };

        /// <summary>
        /// The field order and widths must mirror the native layout. cbStruct tells WinVerifyTrust
        /// which size it was given.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public Int32 cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        //simplified so only file is used
        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_DATA
        {
            #region definition
            public Int32 cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public Int32 dwUIChoice;
            public Int32 fdwRevocationChecks;
            public Int32 dwUnionChoice;
            public IntPtr pFile;
            public Int32 dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public Int32 dwProvFlags;
            public Int32 dwUIContext;
            public IntPtr pSignatureSettings;
            #endregion
        }

        #region PInvoke
        /// <summary>
        ///This function call Microsoft Windows Function to get the certificate from file.
        /// </summary>
        /// <param name="hwnd">Reference to the window.</param>
        /// <param name="action">The action identifier of the verification action.</param>
        /// <param name="data">The verification data structure. </param>
        /// <returns>status of the operation.</returns>
        [DllImport("wintrust.dll", SetLastError = false, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, ExactSpelling = true, PreserveSig = true)]
        private static extern Int32 WinVerifyTrust(IntPtr hwnd,
                                                   [MarshalAs(UnmanagedType.LPStruct)] Guid action,
                                                   ref WINTRUST_DATA data);
        #endregion PInvoke

        /// <summary>
        /// This method validates whether embedded file signature is trusted.
        /// </summary>
        /// <param name="filePath">File path of executable.</param>
        /// <param name="requiredCertificateSubjectList">Subject of required certificate.</param>
        /// <returns>boolean status if valid or not.</returns>
        public bool ValidateFileCertificate(string filePath, List<string> requiredCertificateSubjectList = null)
        {
            // With no list supplied, only the built-in Microsoft and Torritix signer names are
            // accepted.
            requiredCertificateSubjectList ??= microsoftAndTorritixCertificateSubject;
            bool isValid = false;

            //Check if file is trusted and subject is as expected
            if (IsExecutableFileTrusted(filePath))
            {
                isValid = ValidateCertificateSubject(requiredCertificateSubjectList, filePath);
            }

            return isValid;
        }

        /// <summary>
        /// This method validates whether digital signature is trusted.
        /// </summary>
        /// <param name="filePath">File path of executable.</param>
        /// <returns>Status of operation.</returns>
        public bool IsExecutableFileTrusted(string filePath)
        {
            bool isSignatureTrusted = false;
            Int32 resultCode = -1;
            WINTRUST_FILE_INFO fileInformation;
            WINTRUST_DATA winTrustStructure;

            try
            {
                // A missing or blank path fails before any native call is made.
                if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                {
                    return isSignatureTrusted;
                }

                fileInformation = new WINTRUST_FILE_INFO();
                fileInformation.cbStruct = Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
                fileInformation.pcwszFilePath = filePath;

                winTrustStructure = new WINTRUST_DATA();
                winTrustStructure.cbStruct = Marshal.SizeOf(typeof(WINTRUST_DATA));
                // No UI keeps the check silent during install. WTD_REVOKE_WHOLECHAIN checks the
                // revocation status of every certificate in the signer's chain.
                winTrustStructure.dwUIChoice = WTD_UI_NONE;
                winTrustStructure.dwUnionChoice = WTD_CHOICE_FILE;
                winTrustStructure.fdwRevocationChecks = WTD_REVOKE_WHOLECHAIN;

                // point it at our file
                winTrustStructure.pFile = Marshal.AllocHGlobal(fileInformation.cbStruct);
                Marshal.StructureToPtr(fileInformation, winTrustStructure.pFile, false);

                try
                {
                    resultCode = WinVerifyTrust(INVALID_HANDLE_VALUE,
                                                       WINTRUST_ACTION_GENERIC_VERIFY_V2,
                                                       ref winTrustStructure);
                }
                finally
                {
                    Marshal.FreeHGlobal(winTrustStructure.pFile);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Only a zero status counts as trusted. Every nonzero code, and any exception, gives
            // false.
            isSignatureTrusted = resultCode == 0;
            return isSignatureTrusted;
        }

        /// <summary>
        /// Validate whether URL is valid and https scheme.
        /// </summary>
        /// <param name="url">RUL to be verified.</param>
        /// <returns>Returns boolean indicating success.</returns>
        public bool IsValidUrl(string url)
        {
            try
            {
                bool result = false;
                if (string.IsNullOrEmpty(url))
                {
                    return result;
                }

                // A relative or malformed address throws here, and the catch turns that into
                // false.
                Uri uriResult = new(url);
                result = uriResult.Scheme.Equals("https") && ValidateDomain(url);

                return result;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This method validates whether domain is one from provided list
        /// </summary>
        public bool ValidateDomain(string url)
        {
            return (IsProdEnvironment ? productionDomainList : nonProductionDomainList).Any(x =>
               new Uri(url.ToLowerInvariant()).Host.EndsWith(x, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// This method validates the certificate from https URL.
        /// </summary>
        /// <param name="certificate">Https certificate.</param>
        /// <param name="sslPolicyErrors">ssl policy errors.</param>
        /// <param name="requiredCertificateSubjectList">Certificate subject for verification.</param>
        /// <returns>boolean status true if valid or false.</returns>
        public bool ValidateUrlCertificate(X509Certificate certificate, SslPolicyErrors sslPolicyErrors, List<string> requiredCertificateSubjectList = null)
        {
            // The certificate must be an X509Certificate2. Otherwise the "as" cast gives null and
            // GetNameInfo below throws.
            bool isValidCertificate = CheckValidChain(certificate as X509Certificate2);
            List<string> certificateSubject = requiredCertificateSubjectList ?? (IsProdEnvironment ? CnProductionList : CnNonProductionList);

            string commonName = (certificate as X509Certificate2).GetNameInfo(X509NameType.SimpleName, false);

            bool isCertificateValid = false;
            if (!string.IsNullOrEmpty(commonName))
            {
                // The simple name is matched by suffix, ignoring case. Example: "api.torritix.com"
                // matches ".torritix.com".
                isCertificateValid = certificateSubject.Any(x => commonName.EndsWith(x, StringComparison.InvariantCultureIgnoreCase));
            }

            if (!isCertificateValid)
            {
                // The name-list check runs only when the simple-name suffix match fails.
                isCertificateValid = new ValidateCnName().ValidateSubject(certificate, certificateSubject);
            }

            // All three must hold: a valid chain, no TLS policy errors, and an accepted name.
            return isValidCertificate && sslPolicyErrors == SslPolicyErrors.None && (isCertificateValid);
        }

        /// <summary>
        /// To Get the Exponent from RSA Public Key Xml
        /// </summary>
        public string GetExponent(string rsaPublicKeyXml)
        {
            try
            {
                if (string.IsNullOrEmpty(rsaPublicKeyXml))
                {
                    return string.Empty;
                }

                // Single throws when the element is absent or repeated, and the catch maps both to
                // empty. The element text is returned as it appears, not decoded.
                return XElement.Parse(rsaPublicKeyXml).Descendants("Exponent").Single().Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// To Get the Modulus from RSA Public Key Xml
        /// </summary>
        public string GetModulus(string rsaPublicKeyXml)
        {
            try
            {
                if (string.IsNullOrEmpty(rsaPublicKeyXml))
                {
                    return string.Empty;
                }

                return XElement.Parse(rsaPublicKeyXml).Descendants("Modulus").Single().Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// This method validates certificate subject for verification and match if required. 
        /// </summary>
        /// <param name="certificateSubjectCollection">Certificate subject for verification.</param>
        /// <param name="filePath">File path of executable.</param>
        /// <returns>boolean status true if matches or false.</returns>
        private static bool ValidateCertificateSubject(List<string> certificateSubjectCollection, string filePath)
        {
            bool isValidCertificate = false;
            try
            {
                // The name is read from the certificate embedded in the file's signature, and a
                // file with no signature throws here.
                X509Certificate2 signerCertificate = new(X509Certificate.CreateFromSignedFile(filePath));
                string certificateCommonName = signerCertificate.GetNameInfo(X509NameType.SimpleName, false);

                foreach (string certificateSubject in certificateSubjectCollection)
                {
                    // Blank list entries are skipped. A blank signer name matches nothing, so the
                    // result stays false.
                    if (string.IsNullOrWhiteSpace(certificateSubject) || string.IsNullOrWhiteSpace(certificateCommonName))
                    {
                        continue;
                    }

                    isValidCertificate = string.Equals(certificateSubject, certificateCommonName, StringComparison.InvariantCulture);

                    if (!isValidCertificate)
                    {
                        // The trailing space keeps "Torritix Inc" from matching "Torritix
                        // Incorporated" while still accepting "Torritix Inc extra". The comparison
                        // is case-sensitive.
                        isValidCertificate = certificateCommonName.StartsWith($"{certificateSubject} ", StringComparison.InvariantCulture);
                    }

                    if (isValidCertificate)
                    {
                        break;
                    }
                }
            }
            catch
            {
                return false;
            }

            return isValidCertificate;
        }

        /// <summary>
        /// This method validates the certificate and, where allowed, its chain without revocation check.
        /// </summary>
        /// <param name="certificate">certificate</param>
        /// <returns>Status of operation.</returns>
        private static bool CheckValidChain(X509Certificate2 certificate)
        {
            bool result = false;

            try
            {
                // basic check
                result = certificate.Verify();

                // In production, a failed basic check is final unless CanSkipRevocationCheck is
                // set.
                if (result || (IsProdEnvironment && !CanSkipRevocationCheck))
                {
                    return result;
                }
                else if (!IsCDPExtensionExists(certificate) && IsProdEnvironment)
                {
                    return false;
                }

                // Outside production, any certificate that fails Verify gets this second chain
                // build with revocation ignored.
                result = new X509Chain()
                {
                    ChainPolicy = { RevocationMode = X509RevocationMode.NoCheck }
                }.Build(certificate);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// This returns true when a "CRL Distribution Points" extension is present. An exception
        /// returns false, which in production rejects the certificate.
        /// </summary>
        private static bool IsCDPExtensionExists(X509Certificate2 certificate)
        {
            bool cdpExtensionFound = false;
            try
            {
                X509ExtensionEnumerator enumerator = certificate.Extensions.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    X509Extension extension = enumerator.Current;
                    // The extension is identified by its OID friendly name, not by the OID value.
                    if (extension != null && extension.Oid != null && extension.Oid.FriendlyName != null && extension.Oid.FriendlyName.Equals("CRL Distribution Points", StringComparison.InvariantCultureIgnoreCase))
                    {
                        cdpExtensionFound = true;
                        break;
                    }
                }
                return cdpExtensionFound;
            }
            catch
            {
                return false;
            }
        }
    }
}
