using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    /// <summary>
    /// Reads the package catalog file and exposes its products, either as the whole deserialized
    /// bundle or as a product list selected by project type.
    /// </summary>
    public interface IDordeTorAgentCatalogFileReader
    {
        /// <summary>
        /// Reads xml class object and returns SoftwareBundleProduct list.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="ProjectType"></param>
        /// <returns></returns>
        SoftwareBundleProduct[] GetProductsDetailFromCatalogFile(string fileName, string ProjectType);

        /// <summary>
        /// Reads Dordetor package catalog xml and de-serialize it
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        TorritixSoftwareBundle ReadDordeTorAgentSoftwareBundle(string fileName);
    }
}
