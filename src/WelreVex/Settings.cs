/*
 * Stores the asset ID option and the camera pattern, and converts them to and from a Settings XML
 * element whose children are Option and CameraPattern.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using NorneVex.Properties;

namespace WelreVex
{
    public class Settings
    {

        public AssetIdOption AssetOption { get; set; }
        public string CameraPattern { get; set; }

        public void Serialize(XmlDocument oDocument, XmlNode oRootNode)
        {
            XmlNode oCameraPattern = oDocument.CreateElement("CameraPattern");
            oCameraPattern.InnerText = CameraPattern;

            XmlNode oAssetIdOptionNode = oDocument.CreateElement("Option");
            // The enum name, such as "VRMTRACKID", is written so that Load can parse it back by
            // name.
            oAssetIdOptionNode.InnerText = AssetOption.ToString();

            XmlNode oSettings = oDocument.CreateElement("Settings");
            oSettings.AppendChild(oAssetIdOptionNode);
            oSettings.AppendChild(oCameraPattern);

            oRootNode.AppendChild(oSettings);
        }

        public void Load(XmlNode oNode)
        {
            // Child elements are matched by exact, case-sensitive name. Their order does not
            // matter, and unknown children are skipped.
            foreach (XmlNode oAttr in oNode)
            {
                switch (oAttr.Name)
                {
                    case "Option":
                        try
                        {
                            // Text that is neither a name nor a number of the enum makes
                            // Enum.Parse throw. The empty catch then leaves AssetOption unchanged,
                            // which is INCREMENTAL on a new object.
                            AssetOption = (AssetIdOption)Enum.Parse(typeof(AssetIdOption), oAttr.InnerText);
                        }
                        catch { }
                        break;
                    case "CameraPattern":
                        CameraPattern = oAttr.InnerText;
                        break;
                }
            }
        }

    }

}
