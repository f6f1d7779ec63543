/*
 * Holds ATM/POS device configuration and moves it to and from XML attributes. ATMPOSDevices keeps
 * a default terminal ID, code page and character handling value, plus a string-keyed sorted list
 * of ATMPOSDevice entries. ATMPOSDevice keeps one device's IP address and the same three values.
 * Each class writes a single element with Serialize and reads it back with Load, matching
 * attribute names regardless of case, so a round trip restores its string fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;


namespace WelreVex
{
    public class ATMPOSDevices
    {
        public string DefaultTerminalID
        {
            get { return m_DefaultTerminalID; }
            set { m_DefaultTerminalID = value; }
        }
        public string DefaultCodePage
        {
            get { return m_DefaultCodePage; }
            set { m_DefaultCodePage = value; }
        }
        public string DefaultCharacterHandling
        {
            get { return m_DefaultCharacterHandling; }
            set { m_DefaultCharacterHandling = value; }
        }

        /// <summary>
        /// Load replaces these defaults only when it finds the matching attribute, so any attribute
        /// left out keeps its value here.
        /// </summary>
        private String m_DefaultTerminalID = "1";
        private String m_DefaultCodePage = "US";
        private String m_DefaultCharacterHandling = "0";

        /// <summary>
        /// The list stays sorted by key, but Serialize below writes only the default values, not
        /// the entries in this list.
        /// </summary>
        public SortedList<string, ATMPOSDevice> m_mapDevices = new SortedList<string, ATMPOSDevice>();

        public void Serialize(XmlDocument oDocument, XmlNode oRootNode)
        {
            XmlElement oDefaultPOSDevice = oDocument.CreateElement("DefaultAtm");
            XmlAttribute oAttr = oDefaultPOSDevice.SetAttributeNode("TerminalId", "");
            oAttr.Value = m_DefaultTerminalID;
            oAttr = oDefaultPOSDevice.SetAttributeNode("CodePage", "");
            oAttr.Value = m_DefaultCodePage;
            // Character handling is written under the DeviceId attribute, and Load reads
            // "deviceid" back into the same field, so the two names must change together.
            oAttr = oDefaultPOSDevice.SetAttributeNode("DeviceId", "");
            oAttr.Value = m_DefaultCharacterHandling;

            // The element is appended under the given root, so calling Serialize twice adds two
            // DefaultAtm elements.
            oRootNode.AppendChild(oDefaultPOSDevice);
        }
        public void Load(XmlNode oNode)
        {
            foreach (XmlAttribute oAttr in oNode.Attributes)
            {
                // Lowercasing with the invariant culture makes "TerminalId", "TERMINALID" and
                // "terminalid" all match. Attributes with any other name fall through the switch
                // and are ignored.
                switch (oAttr.Name.ToLowerInvariant())
                {
                    case "terminalid":
                        m_DefaultTerminalID = oAttr.Value;
                        break;
                    case "codepage":
                        m_DefaultCodePage = oAttr.Value;
                        break;
                    case "deviceid":
                        m_DefaultCharacterHandling = oAttr.Value;
                        break;
 
                }
            }
        }
    }

    public class ATMPOSDevice
    {
        private String m_IPAddress = "";
        public String IPAddress
        {
            get { return m_IPAddress; }
            set { m_IPAddress = value; }
        }

        private String m_TerminalID = "";
        public String TerminalID
        {
            get { return m_TerminalID; }
            set { m_TerminalID = value; }
        }

        private String m_CodePage = "";
        public String CodePage
        {
            get { return m_CodePage; }
            set { m_CodePage = value; }
        }

        private String m_CharacterHandling = "";
        public String CharacterHandling
        {
            get { return m_CharacterHandling; }
            set { m_CharacterHandling = value; }
        }

        /// <summary>
        /// Both helper objects are created along with the device, so these properties are non-null
        /// unless a caller assigns null. Serialize does not write either one, and Load does not
        /// restore them.
        /// </summary>
        private BVMSDeviceTerminal m_BVMSDeviceTerminal = new BVMSDeviceTerminal();
        public BVMSDeviceTerminal BVMSDeviceTerminal
        {
            get { return m_BVMSDeviceTerminal; }
            set { m_BVMSDeviceTerminal = value; }
        }

        private ATMPOSListener m_ATMPOSListener = new ATMPOSListener();
        public ATMPOSListener ATMPOSListener
        {
            get { return m_ATMPOSListener; }
            set { m_ATMPOSListener = value; }
        }
        

        public void Serialize(XmlDocument oDocument, XmlNode oRootNode)
        {
            XmlElement oPOSDevice = oDocument.CreateElement("Atm");
            XmlAttribute oAttr = oPOSDevice.SetAttributeNode("IpAddress", "");
            oAttr.Value = m_IPAddress;
            oAttr = oPOSDevice.SetAttributeNode("TerminalId", "");
            oAttr.Value = m_TerminalID;
            oAttr = oPOSDevice.SetAttributeNode("CodePage", "");
            oAttr.Value = m_CodePage;
            // As with the default element, the value stored under DeviceId is CharacterHandling.
            oAttr = oPOSDevice.SetAttributeNode("DeviceId", "");
            oAttr.Value = m_CharacterHandling;

            oRootNode.AppendChild(oPOSDevice);
        }
        /// <summary>
        /// Fields with no matching attribute keep their current value, which is an empty string on
        /// a new device.
        /// </summary>
        public void Load(XmlNode oNode)
        {
            foreach (XmlAttribute oAttr in oNode.Attributes)
            {
                switch (oAttr.Name.ToLowerInvariant())
                {
                    case "ipaddress":
                        m_IPAddress = oAttr.Value;
                        break;
                    case "terminalid":
                        m_TerminalID = oAttr.Value;
                        break;
                    case "codepage":
                        m_CodePage = oAttr.Value;
                        break;
                    case "deviceid":
                        m_CharacterHandling = oAttr.Value;
                        break;
                }
            }
        }
    }

}
