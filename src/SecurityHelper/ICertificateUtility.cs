/*
 * Declares the signature checks on files, HTTPS addresses and server certificates, where the file
 * and certificate checks can be limited to a subject list.
 */
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// File signature and HTTPS address checks.
    /// </summary>
    public interface ICertificateUtility
    {
        bool ValidateFileCertificate(string filePath, List<string> requiredCertificateSubjectList = null);

        bool IsValidUrl(string url);

        /// <summary>
        /// BootstrapperFileUpload uses it as its HTTP client's certificate callback.
        /// </summary>
        bool ValidateUrlCertificate(X509Certificate certificate, SslPolicyErrors sslPolicyErrors, List<string> requiredCertificateSubjectList = null);
    }
}
