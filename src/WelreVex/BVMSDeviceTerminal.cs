/*
 * Holds one terminal's Id and Name and round-trips them through XML. Serialize appends a Terminal
 * element that carries both values as attributes, and Load reads them back from a node's
 * attributes.
 */
using System;
using System.Xml;

namespace WelreVex
{
    public class BVMSDeviceTerminal
    {
        private string m_Id = "";
        private string m_Name = "";

        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        
        public void Serialize(XmlDocument oDocument, XmlNode oRootNode)
        {
            // Create Element
            XmlElement oNode = oDocument.CreateElement("Terminal");

            // Set the attributes
            XmlAttribute oAttribute;
            // SetAttributeNode with an empty namespace URI creates or reuses the Id attribute, and
            // the next line fills in its value.
            oAttribute = oNode.SetAttributeNode("Id", "");
            oAttribute.Value = m_Id;

            oAttribute = oNode.SetAttributeNode("Name", "");
            oAttribute.Value = m_Name;

            // Add the element
            oRootNode.AppendChild(oNode);
        }

        public void Load(XmlNode oNode)
        {
            // Attribute names match case-insensitively, so ID or NAME also load. Unknown
            // attributes are ignored, and absent ones leave the current values, which are empty
            // strings by default.
            foreach (XmlAttribute attr in oNode.Attributes)
            {
                switch (attr.Name.ToLowerInvariant())
                {
                    case "id":
                        m_Id = attr.Value;
                        break;
                    case "name":
                        m_Name = attr.Value;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
