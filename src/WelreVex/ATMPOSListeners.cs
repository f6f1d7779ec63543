/*
 * Keeps fallback listener settings (port, receive timeout and max data size) as strings that start
 * as "7112", "1000" and "7000". It writes them as a DefaultAtmListener element and reads them back
 * from a node's attributes, matching names without regard to case. The layout mirrors
 * ATMPOSListener but has no AcceptsAny value.
 */
using System;
using System.Xml;

namespace WelreVex
{
    public class ATMPOSListeners
    {
        public String DefaultTcpPort
        {
            get { return m_DefaultTcpPort; }
            set { m_DefaultTcpPort = value; }
        }
        public String DefaultRecvTimeout
        {
            get { return m_DefaultRecvTimeout; }
            set { m_DefaultRecvTimeout = value; }
        }
        public String DefaultMaxSizeData
        {
            get { return m_DefaultMaxSizeData; }
            set { m_DefaultMaxSizeData = value; }
        }
        /// <summary>
        /// These starting values last until Load finds a matching attribute, and they stay text,
        /// never checked as numbers.
        /// </summary>
        private String m_DefaultTcpPort = "7112";
        private String m_DefaultRecvTimeout = "1000";
        private String m_DefaultMaxSizeData = "7000";

        //to save the object's state to the xml document
        public void Serialize(XmlDocument oDocument, XmlNode oRootNode)
        {
            XmlElement tempElem = oDocument.CreateElement("DefaultAtmListener");
            XmlAttribute tempAttr;
            tempAttr = tempElem.SetAttributeNode("TcpPort", ""); tempAttr.Value = m_DefaultTcpPort;
            tempAttr = tempElem.SetAttributeNode("RecvTimeout", ""); tempAttr.Value = m_DefaultRecvTimeout;
            tempAttr = tempElem.SetAttributeNode("MaxSizeData", ""); tempAttr.Value = m_DefaultMaxSizeData;
            // The element is created by oDocument, so oRootNode must belong to that same document
            // or AppendChild throws.
            oRootNode.AppendChild(tempElem);
        }

        //to load the objects state from the xml node
        public void Load(XmlNode oNode)
        {
            foreach (XmlAttribute oAttrib in oNode.Attributes)
            {
                // Matching ignores case, and an AcceptsAny attribute here is skipped because it
                // has no case.
                switch (oAttrib.Name.ToLowerInvariant())
                {
                    case "tcpport":
                        {
                            m_DefaultTcpPort = oAttrib.Value;
                            break;
                        }
                    case "recvtimeout":
                        {
                            m_DefaultRecvTimeout = oAttrib.Value;
                            break;
                        }
                    case "maxsizedata":
                        {
                            m_DefaultMaxSizeData = oAttrib.Value;
                            break;
                        }
                }
            }
        }
    }
}
