/*
 * A configuration element that keeps its XML node raw instead of declaring properties. Reading
 * takes the Name attribute and the trimmed inner XML, and writing emits the stored node unchanged.
 */
using System;
using System.Configuration;
using System.Xml;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TSIConfigurationElement : ConfigurationElement
    {
        private XmlDocument _xmlDocument;
        private XmlNode _xmlNode;

        public TSIConfigurationElement()
        {
            _xmlDocument = new XmlDocument();
        }

        public String Name { get; private set; }

        public String Xml { get; private set; }

        protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey)
        {
            _xmlNode = _xmlDocument.ReadNode(reader);
            // If the Name attribute is missing, the indexer returns null and reading Value throws.
            Name = _xmlNode.Attributes["Name"].Value;
            Xml = _xmlNode.InnerXml.Trim();
        }

        protected override bool SerializeToXmlElement(XmlWriter writer, String elementName)
        {
            bool isSerialized = false;

            // Returns false and writes nothing when no node has been read or there is no writer.
            if (_xmlNode != null && writer != null)
            {
                _xmlNode.WriteTo(writer);
                isSerialized = true;
            }

            return isSerialized;
        }
    }
}
