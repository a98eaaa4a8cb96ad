using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public interface IHttpClientFactoryExtn
    {
        /// <summary>
        /// Creates the client named DownloadManagerConstant.HttpClientWithProxy, which goes
        /// through proxy, or HttpClientWithoutProxy, which connects directly; the server
        /// certificate is accepted only when validateServerCertificate passes.
        /// </summary>
        HttpClient CreateClient(string name, WebProxy proxy, Func<X509Certificate, SslPolicyErrors, bool> validateServerCertificate);
    }
}
