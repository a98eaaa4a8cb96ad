/*
 * Deserializes a catalog XML file into TorritixSoftware and returns the product list from its
 * Bundle that matches the project type. Errors while opening or parsing the file, such as a
 * missing file or XML the serializer rejects, propagate to the caller.
 */
using Torritix.DordeTor.Client.DomainModel;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    public class DordeTorAgentCatalogFileReader : IDordeTorAgentCatalogFileReader
    {
        /// <summary>
        /// Holds the bundle from the most recent read, and each call overwrites it.
        /// </summary>
        private TorritixSoftwareBundle _torritixSoftwareBundle;
        /// <summary>
        /// Root element must deserialize as TorritixSoftware; only its Bundle is kept and returned.
        /// </summary>
        public TorritixSoftwareBundle ReadDordeTorAgentSoftwareBundle(string fileName)
        {
            using (StreamReader reader = new StreamReader(File.OpenRead(fileName)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TorritixSoftware));
                TorritixSoftware torritixSoftware = (TorritixSoftware)serializer.Deserialize(reader);
                _torritixSoftwareBundle = torritixSoftware.Bundle;
            }
            return _torritixSoftwareBundle;
        }
        public SoftwareBundleProduct[] GetProductsDetailFromCatalogFile(string fileName, string ProjectType)
        {

            TorritixSoftwareBundle softwareBundle = ReadDordeTorAgentSoftwareBundle(fileName);
           // The comparison ignores case, so "commercial" selects CommercialProducts. Any other
           // value, including null, selects ConsumerProducts.
           if(string.Equals(ProjectType,EProjectType.Commercial.ToString(), StringComparison.InvariantCultureIgnoreCase))
                return softwareBundle.CommercialProducts;
            else
                return softwareBundle.ConsumerProducts;
        }

    }
}
