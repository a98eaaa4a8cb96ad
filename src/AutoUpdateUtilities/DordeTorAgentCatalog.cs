using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    /// <summary>
    /// Root element of the catalog file DordeTorAgentCatalog.xml.
    /// </summary>
    [XmlRoot("TorritixSoftware")]
    public class TorritixSoftware
    {
        public TorritixSoftwareBundle Bundle { get; set; }
    }

    /// <summary>
    /// The agent packages of the catalog, per project type.
    /// </summary>
    public class TorritixSoftwareBundle
    {
        [XmlArrayItem("Product")]
        public SoftwareBundleProduct[] ConsumerProducts { get; set; }

        [XmlArrayItem("Product")]
        public SoftwareBundleProduct[] CommercialProducts { get; set; }
    }

    /// <summary>
    /// One agent package: its version, its address, the SHA-256 hash of the file and the sets of
    /// conditions of which one must hold for it to be installed.
    /// </summary>
    public class SoftwareBundleProduct
    {
        public SoftwareBundleProductVersion Version { get; set; }

        public string DownloadPathURL { get; set; }

        public string Hash { get; set; }

        [XmlArrayItem("Categories", typeof(SoftwareBundleProductCategoriesCategory[]))]
        [XmlArrayItem("Category", typeof(SoftwareBundleProductCategoriesCategory), NestingLevel = 1)]
        public SoftwareBundleProductCategoriesCategory[][] DependsOn { get; set; }
    }

    public class SoftwareBundleProductVersion
    {
        public string MajorVersion { get; set; }

        public string MinorVersion { get; set; }

        public string BuildNumber { get; set; }

        public string Revision { get; set; }
    }

    /// <summary>
    /// A condition "Select Property from Class where Where" whose value must match an Include
    /// pattern and no Exclude pattern.
    /// </summary>
    public class SoftwareBundleProductCategoriesCategory
    {
        public string Property { get; set; }

        public string Class { get; set; }

        public string Where { get; set; }

        [XmlElement("Include")]
        public string[] Include { get; set; }

        [XmlElement("Exclude")]
        public string[] Exclude { get; set; }
    }

    /// <summary>
    /// A version compared against the catalog's.
    /// </summary>
    public class TorritixSoftwareBundleProductVersion
    {
        public string MajorVersion { get; set; }

        public string MinorVersion { get; set; }

        public string BuildNumber { get; set; }

        public string Revision { get; set; }
    }
}
