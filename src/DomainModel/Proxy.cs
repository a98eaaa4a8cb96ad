using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// ProxyInformation Domain class
    /// </summary>
    public class Proxy
    {
        /// <summary>
        /// Proxy Address
        /// </summary>
        public string ProxyAddress { get; set; }

        /// <summary>
        /// Proxy Domain
        /// </summary>
        public string ProxyDomain { get; set; }

        /// <summary>
        /// Proxy UserName
        /// </summary>
        public string ProxyUserName { get; set; }

        /// <summary>
        /// Proxy Password
        /// </summary>
        public string ProxySecretCode { get; set; }

        /// <summary>
        /// Proxy Port Number
        /// </summary>
        public int ProxyPort { get; set; }

        /// <summary>
        /// Proxy
        /// </summary>
        public EProxyOption ProxyOption { get; set; }

        /// <summary>
        /// Connection Type
        /// </summary>
        public string ConnectionType { get; set; }

        /// <summary>
        /// Authentication Required
        /// </summary>
        public bool IsAuthenticationRequired { get; set; }

        /// <summary>
        /// Last modified time.
        /// </summary>
        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// Proxy Type
        /// </summary>
        public string ProxyType { get; set; }

        /// <summary>
        /// Overriding ToString method for logging proxy values explicitly
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gives the proxy values separated by dashes for logging. The password is never
            // written out: it shows as "****" when set and as nothing when empty, so a log line
            // still tells whether one was configured. The domain and user name are printed as they
            // are.
            return string.Format("{0}-{1}-{2}-{3}-{4}-{5}",
                this.ProxyAddress,
                this.ProxyDomain,
                this.ProxyUserName,
                string.IsNullOrEmpty(this.ProxySecretCode) ? string.Empty : "****",
                this.ProxyPort,
                this.ProxyOption);
        }
    }
}
