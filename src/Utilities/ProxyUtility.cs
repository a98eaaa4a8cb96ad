using System;
using Torritix.DordeTor.Client.DomainModel;

using System.Net;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class ProxyUtility
    {
        public static WebProxy ConvertProxyToWebProxy(Proxy proxy)
        {
            // A Direct ProxyOption means no proxy, and null is returned.
            if (proxy is null || proxy.ProxyOption == EProxyOption.Direct)
            {
                return null;
            }

            var proxyAddress = proxy.ProxyAddress;
            var portNumber = proxy.ProxyPort;

            var domain = ExtensionUtility.GetProxyDomain(proxy.ProxyDomain);
            var username =
                ExtensionUtility.ToSecureString(ExtensionUtility.GetProxyUserName(proxy.ProxyUserName));
            var password = !string.IsNullOrEmpty(proxy.ProxySecretCode)
                ? ExtensionUtility.ToSecureString(proxy.ProxySecretCode)
                : ExtensionUtility.ToSecureString(string.Empty);

            NetworkCredential netCredential = null;
            if (!string.IsNullOrEmpty(ExtensionUtility.SecureStrToString(username)) &&
                !string.IsNullOrEmpty(ExtensionUtility.SecureStrToString(password)))
            {
                netCredential = string.IsNullOrEmpty(domain)
                    ? new NetworkCredential(ExtensionUtility.SecureStrToString(username),
                        ExtensionUtility.SecureStrToString(password))
                    : new NetworkCredential(ExtensionUtility.SecureStrToString(username),
                        ExtensionUtility.SecureStrToString(password), domain);
            }

            // The prefix check is case-sensitive. Only addresses without the prefix pass through
            // ToDecodedString, so an address that already has it is used as stored.
            if (proxyAddress != null && !proxyAddress.StartsWith("http://"))
            {
                proxyAddress = "http://" + ExtensionUtility.ToDecodedString(proxyAddress);
            }

            return new WebProxy($"{proxyAddress}:{portNumber}", false, null, netCredential);
        }
    }
}
