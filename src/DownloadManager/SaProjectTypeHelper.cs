/*
 * Supplies the project type and an install ID to the download manager. The ID is derived from the
 * machine's service tag through EncryptionDecryption.GenerateGuid, never returned as the raw tag.
 */
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public class SaProjectTypeHelper : IProjectTypeHelper
    {
        static readonly ILogger logger = LogManager.GetLogger(typeof(SaProjectTypeHelper));

        public string FetchProjectType()
        {
            return ProjectDetails.FetchProjectType();
        }

        /// <summary>
        /// Returns an empty string both when no service tag is found and when an exception occurs.
        /// Callers must treat empty as "no ID" in either case.
        /// </summary>
        public string GetInstallId()
        {
            try
            {
                logger.Debug("Getting ServiceTag HashValue");
                string serviceTag = ExtensionUtility.GetServiceTag();

                if (string.IsNullOrEmpty(serviceTag))
                {
                    logger.Error("Service tag is null returning from here");
                    return string.Empty;
                }

                EncryptionDecryption encryptionDecryption = new EncryptionDecryption();
                return encryptionDecryption.GenerateGuid(serviceTag);
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception occurred while generating hash tag for ServiceTag {ex.Message}");
                // On failure this returns empty, as when no tag is found, and never the raw service tag.
                return string.Empty;
            }

        }
    }
}
