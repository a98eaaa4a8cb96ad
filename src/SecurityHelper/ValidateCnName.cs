using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// This class is to validate the servercertificate's common name
    /// </summary>
    public class ValidateCnName : IValidateCnName
    {
        #region Public Methods

        /// <summary>
        /// This validates the server certificate's subject name used by SSL server
        /// </summary>
        /// <param name="certificate">certificate object</param>
        /// <param name="commonNameList">valid SSl server CN names</param>
        /// <returns>true or false</returns>
        public bool ValidateSubject(X509Certificate certificate, List<string> commonNameList)
        {
            // Null arguments throw instead of returning false, so a missing certificate is not
            // reported as a failed match.
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }
            // An empty list is allowed and always gives false. The subject is split on every comma
            // and each part is trimmed. Substring(3) drops the "CN=" prefix before the suffix
            // test.
            if (commonNameList == null)
            {
                throw new ArgumentNullException("commonNameList");
            }
            // Each CN entry of the subject is matched by suffix, ignoring case, as the caller
            // matches the simple name.
            return certificate.Subject.Split(',').Select(part => part.Trim()).Any(part => part.StartsWith("CN=", StringComparison.OrdinalIgnoreCase)
                && commonNameList.Any(name => part.Substring(3).EndsWith(name, StringComparison.InvariantCultureIgnoreCase)));
        }
        
        #endregion
    }
}
