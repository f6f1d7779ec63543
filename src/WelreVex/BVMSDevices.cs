/*
 * Holds connection settings for a Brd element as strings with built-in defaults. Serialize writes
 * them as attributes of a Brd element and nests one Terminal child per device taken from the
 * supplied ATMPOSDevices map. Load restores only the attributes and does not read any Terminal
 * children.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace WelreVex
{
    public class BVMSDevices
    {
        /// <summary>
        /// Every setting is kept as an unparsed string, so ports and the timeout are not checked
        /// for being numbers here. The defaults stand until Load or a setter replaces them.
        /// </summary>
        private string m_ConnectionPort = "4201";
        private string m_TxToBrdPort = "4200";
        private string m_IpAddress = "127.0.0.1";
        private string m_RecvTimeout = "250";
        private string m_TempFolder = "C:\\AtmPosDump";
        private string m_RecordingLanguage = "GERMAN";

        public string ConnectionPort
        {
            get { return m_ConnectionPort; }
            set { m_ConnectionPort = value; }
        }

        public string TxToBrdPort
        {
            get { return m_TxToBrdPort; }
            set { m_TxToBrdPort = value; }
        }

        public string RecvTimeout
        {
            get { return m_RecvTimeout; }
            set { m_RecvTimeout = value; }
        }

        public string IpAddress
        {
            get { return m_IpAddress; }
            set { m_IpAddress = value; }
        }

        public string TempFolder
        {
            get { return m_TempFolder; }
            set { m_TempFolder = value; }
        }
        public string RecordingLanguage
        {
            get { return m_RecordingLanguage; }
            set { m_RecordingLanguage = value; }
        }

        /// <summary>
        /// Attributes are written in a fixed order before the Terminal children. The element is
        /// appended to oRootNode only after all its children are attached.
        /// </summary>
        public void Serialize(XmlDocument oDocument, XmlNode oRootNode, ATMPOSDevices oATMPOSDevices)
        {
            // Create Element
            XmlElement oNode = oDocument.CreateElement("Brd");

            // Set the attributes
            XmlAttribute oAttribute;
            oAttribute = oNode.SetAttributeNode("IpAddress", "");
            oAttribute.Value = m_IpAddress;

            oAttribute = oNode.SetAttributeNode("ConnectionPort", "");
            oAttribute.Value = m_ConnectionPort;

            oAttribute = oNode.SetAttributeNode("TxToBrdPort", "");
            oAttribute.Value = m_TxToBrdPort;

            oAttribute = oNode.SetAttributeNode("RecvTimeout", "");
            oAttribute.Value = m_RecvTimeout;

            oAttribute = oNode.SetAttributeNode("TempFolder", "");
            oAttribute.Value = m_TempFolder;

            oAttribute = oNode.SetAttributeNode("RecordingLanguage", "");
            oAttribute.Value = m_RecordingLanguage;

            // Add devices
            foreach (KeyValuePair<string, ATMPOSDevice> dpTerminal in oATMPOSDevices.m_mapDevices)
            {
                // Each device's own BVMSDeviceTerminal writes its Terminal element under Brd. The
                // map's enumeration order decides the child order, and an empty map gives a Brd
                // with no children.
                dpTerminal.Value.BVMSDeviceTerminal.Serialize(oDocument, oNode);
            }
            // Add the element
            oRootNode.AppendChild(oNode);
        }

        /// <summary>
        /// Matching works as in the terminal loader: unknown attributes fall through the switch
        /// untouched, and missing ones keep their defaults. For example, a node with only IpAddress
        /// keeps ConnectionPort at 4201.
        /// </summary>
        public void Load(XmlNode oNode)
        {
            foreach (XmlAttribute attr in oNode.Attributes)
            {
                // ToLowerInvariant lowers the same under every culture, so the lowercase case labels
                // must stay plain ASCII.
                switch (attr.Name.ToLowerInvariant())
                {
                    case "connectionport": m_ConnectionPort = attr.Value; break;
                    case "txtobrdport": m_TxToBrdPort = attr.Value; break;
                    case "recvtimeout": m_RecvTimeout = attr.Value; break;
                    case "ipaddress": m_IpAddress = attr.Value; break;
                    case "tempfolder": m_TempFolder = attr.Value; break;
                    case "recordinglanguage": m_RecordingLanguage = attr.Value; break;
                }
            }
        }

    }
}
