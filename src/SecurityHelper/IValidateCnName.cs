using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Validates the common name of a server certificate.
    /// </summary>
    public interface IValidateCnName
    {
        bool ValidateSubject(X509Certificate certificate, List<string> commonNameList);
    }
}
