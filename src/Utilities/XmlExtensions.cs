using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Linq;
using Torritix.DordeTor.Client.Logger;
using System.Text.RegularExpressions;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Known extension methods related to XmlReader and XmlWriter object.
    /// </summary>
    public static class XmlExtensions
    {
        private static readonly ILogger logger = LogManager.GetLogger(typeof(XmlExtensions));

        /// <summary>
        /// Serializers made with extra types are not cached by the framework, so each is kept here
        /// for its type.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, XmlSerializer> serializers = new ConcurrentDictionary<Type, XmlSerializer>();

        /// <summary>
        /// Convert Xml to inner object.
        /// </summary>
        /// <typeparam name="T">Type of inner object.</typeparam>
        /// <param name="input">Xml data.</param>
        /// <param name="removeNamespaces">TRUE if need to remove the details of namespaces from xml.</param>
        /// <param name="value">Value of inner object.</param>
        /// <returns>Returns TRUE if deserialization process succeed else FALSE.</returns>
        public static bool TryXmlDeserialize<T>(this string input, out T value, bool removeNamespaces = false)
        {
            try
            {
                // Nested types of T are passed as extra types so they can be deserialized too.
                XmlSerializer serializer = serializers.GetOrAdd(typeof(T), type => new XmlSerializer(type, type.GetNestedTypes()));
                if (removeNamespaces)
                {
                    // Namespace declarations are removed before deserializing so the elements can
                    // match types declared without a namespace.
                    input = RemoveXmlNamespaces(input);
                }
                using (StringReader stringReader = new StringReader(input))
                {
                    value = (T)serializer.Deserialize(stringReader);
                    // A null result counts as failure and falls through to return false.
                    if (value != null)
                        return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                value = default;
            }
            return false;
        }
        /// <summary>
        /// To format serialized object to xml content string.
        /// </summary>
        /// <param name="value">serialized object</param>
        /// <param name="requiredXmlNamespace">if true the null namespace added to xml content</param>
        /// <param name="requiredXmlDeclaration">if true then XmlDeclaration (xml version and encoding declaration) is omitted from xml content</param>
        public static string ToSerializedXml<T>(this T value, bool requiredXmlNamespace = false, bool requiredXmlDeclaration = false) where T : class
        {
            if (value == null)
                return string.Empty;
            try
            {
                XmlSerializerNamespaces ns = null;
                if (requiredXmlNamespace)
                {
                    // An empty prefix and namespace stop the serializer from writing the default
                    // xsi and xsd declarations.
                    ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
                }

                XmlSerializer ser = new XmlSerializer(typeof(T));
                using (StringWriter textWriter = new StringWriter())
                {
                    var settings = new XmlWriterSettings
                    {
                        Encoding = new UTF8Encoding(false),
                        OmitXmlDeclaration = requiredXmlDeclaration
                    };
                    using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                    {
                        ser.Serialize(xmlWriter, value, ns);
                    }
                    return textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return string.Empty;
        }

        public static bool TryParseSoapEnvelope<T>(this string inputXml, out T value, bool removeNamespaces = true)
        {
            value=default;
            try
            {
                var document = XDocument.Parse(inputXml);
                // Extract the Body child node
                XNamespace ns = "http://schemas.xmlsoap.org/soap/envelope/";
                
                // Only the first child node of the SOAP Body is deserialized; a missing Body
                // throws and gives false.
                return TryXmlDeserialize(document.Descendants(ns + "Body").First().FirstNode.ToString(), out value, removeNamespaces);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                return false;
            }
           
        }

        /// <summary>
        /// Strips extra data from the content of xml string
        /// </summary>
        /// <param name="xml">base xml string</param>
        /// <returns>modified xml string</returns>
        public static string RemoveXmlNamespaces(string xml)
        {
            /*
             * Inside the `[^']+` OR `[^\"]+`  expression, the ^ operator is used to match any character but the ' OR \"
                The + operator is used to match 1 or more preceding characters
                I use a captured group () to extract the first position of the URL
            */
            var pattern = @"\sxmlns(:\w+)?='([^']+)'|\sxmlns(:\w+)?=\""([^\""]+)\""";
            // xmlns attributes with or without a prefix are removed, and so are the prefixes on
            // element names that they declared.
            xml = Regex.Replace(xml, pattern, "", RegexOptions.Multiline | RegexOptions.IgnoreCase, TimeSpan.FromMinutes(1));
            return Regex.Replace(xml, @"(</?)\w+:", "$1", RegexOptions.None, TimeSpan.FromMinutes(1));
        }
    }
}
