/*
 * Keeps one listener's settings as plain strings and moves them to and from XML. Serialize adds an
 * AtmListener element with four attributes under a given parent node. Load reads the attributes of
 * a node back by name, ignoring case. Attributes it doesn't know are skipped, and missing ones
 * leave the current values in place, so loading onto a new object keeps the empty strings and the
 * "0" for AcceptsAny. No value is parsed or checked.
 */
using System;
using System.Xml;

namespace WelreVex
{
    public class ATMPOSListener
    {
        private String m_TcpPort = "";
        private String m_RecvTimeout = "";
        private String m_MaxSizeData = "";
        /// <summary>
        /// Unlike the other fields, which start empty, AcceptsAny starts as "0", and Load keeps
        /// that value when the attribute is absent.
        /// </summary>
        private String m_AcceptsAny = "0";

        public String TcpPort
        {
            get { return m_TcpPort; }
            set { m_TcpPort = value; }
        }
        public String RecvTimeout
        {
            get { return m_RecvTimeout; }
            set { m_RecvTimeout = value; }
        }
        public String MaxSizeData
        {
            get { return m_MaxSizeData; }
            set { m_MaxSizeData = value; }
        }
        public String AcceptsAny
        {
            get { return m_AcceptsAny; }
            set { m_AcceptsAny = value; }
        }

        //to save the object's state to the xml document
        public void Serialize(XmlDocument oDocument, XmlNode oRootNode)
        {
            XmlElement tempElem = oDocument.CreateElement("AtmListener");
            XmlAttribute tempAttr;
            tempAttr = tempElem.SetAttributeNode("TcpPort", ""); tempAttr.Value = m_TcpPort;
            tempAttr = tempElem.SetAttributeNode("RecvTimeout", ""); tempAttr.Value = m_RecvTimeout;
            tempAttr = tempElem.SetAttributeNode("MaxSizeData", ""); tempAttr.Value = m_MaxSizeData;
            tempAttr = tempElem.SetAttributeNode("AcceptsAny", ""); tempAttr.Value = m_AcceptsAny;
            // The element is made by oDocument and only attached here, so oRootNode must belong to
            // that same document or AppendChild throws.
            oRootNode.AppendChild(tempElem);
        }

        //to load the objects state from the xml node
        public void Load(XmlNode oNode)
        {
            // oNode must be an element, because Attributes is null for most other node kinds and
            // the loop would then throw.
            foreach (XmlAttribute oAttrib in oNode.Attributes)
            {
                // Lowercasing makes the match ignore case, so "TCPPORT" lands in the tcpport case,
                // while names outside the four cases fall through with no default branch.
                switch (oAttrib.Name.ToLowerInvariant())
                {
                    case "tcpport":
                        {
                            m_TcpPort = oAttrib.Value;
                            break;
                        }
                    case "recvtimeout":
                        {
                            m_RecvTimeout = oAttrib.Value;
                            break;
                        }
                    case "maxsizedata":
                        {
                            m_MaxSizeData = oAttrib.Value;
                            break;
                        }
                    case "acceptsany":
                        {
                            m_AcceptsAny = oAttrib.Value;
                            break;
                        }
                }
            }
        }
    }
}
