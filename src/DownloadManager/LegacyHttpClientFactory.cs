/*
 * Builds each HttpClient on a new handler, with the proxy and the certificate check chosen per
 * call.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.DownloadManager
{
    /// <summary>
    /// HttpClient factory for .NET Framework, without Microsoft.Extensions.Http.
    /// </summary>
    public class LegacyHttpClientFactory : IHttpClientFactoryExtn
    {
        public HttpClient CreateClient(string name, WebProxy proxy, Func<X509Certificate, SslPolicyErrors, bool> validateServerCertificate)
        {
            // A proxy is used only when the name asks for one and a proxy is given; otherwise
            // UseProxy is false and the handler connects directly.
            bool useProxy = name == DownloadManagerConstant.HttpClientWithProxy && proxy != null;
            var handler = new HttpClientHandler
            {
                UseProxy = useProxy,
                Proxy = useProxy ? proxy : null,
                ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => validateServerCertificate(certificate, errors)
            };
            // The client owns the handler, so disposing the client disposes the handler too.
            return new HttpClient(handler, true);
        }
    }
}
