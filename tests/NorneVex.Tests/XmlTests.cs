/*
 * Round-trip and tolerance tests for the XML classes. The first test serializes every element into
 * one Service root, compares the exact output, and then loads each child back. The second test
 * loads every class from one oddly written element. It shows that attribute names match regardless
 * of case, and that absent attributes leave fields as they were or give the expected defaults.
 */
using System.Xml;
using WelreVex;
using Xunit;

namespace NorneVex.Tests
{
    public class XmlTests
    {
        [Fact]
        public void EachElement_IsWrittenAndReadBack()
        {
            // DefaultCharacterHandling and CharacterHandling are written as the DeviceId
            // attribute, so "2" and "1" appear there.
            ATMPOSDevices oDevices = new ATMPOSDevices { DefaultTerminalID = "7", DefaultCodePage = "DE", DefaultCharacterHandling = "2" };
            ATMPOSDevice oDevice = new ATMPOSDevice { IPAddress = "10.0.0.7", TerminalID = "7", CodePage = "FR", CharacterHandling = "1" };
            oDevice.BVMSDeviceTerminal = new BVMSDeviceTerminal { Id = "7", Name = "POS Input 7" };
            // The device goes into the map because BVMSDevices.Serialize receives oDevices. oBVMS
            // itself is given no terminal, so the Brd's Terminal child can only come from this
            // device.
            oDevices.m_mapDevices.Add("7", oDevice);
            ATMPOSListener oListener = new ATMPOSListener { TcpPort = "7007", RecvTimeout = "500", MaxSizeData = "900", AcceptsAny = "1" };
            ATMPOSListeners oListeners = new ATMPOSListeners { DefaultTcpPort = "8000", DefaultRecvTimeout = "10", DefaultMaxSizeData = "20" };
            BVMSDevices oBVMS = new BVMSDevices { IpAddress = "192.0.2.1", ConnectionPort = "1", TxToBrdPort = "2", RecvTimeout = "3", TempFolder = "T", RecordingLanguage = "ENGLISH" };
            Settings oSettings = new Settings { AssetOption = AssetIdOption.VRMTRACKID, CameraPattern = "4" };

            XmlDocument oDocument = new XmlDocument();
            // oRoot is never appended to oDocument, and the result is compared through its
            // OuterXml.
            XmlElement oRoot = oDocument.CreateElement("Service");
            oDevices.Serialize(oDocument, oRoot);
            oDevice.Serialize(oDocument, oRoot);
            oBVMS.Serialize(oDocument, oRoot, oDevices);
            oListener.Serialize(oDocument, oRoot);
            oListeners.Serialize(oDocument, oRoot);
            oSettings.Serialize(oDocument, oRoot);
            // The expected string fixes both element order and attribute order. Each Serialize
            // call appends after the earlier ones, and Settings writes child elements rather than
            // attributes.
            Assert.Equal("<Service><DefaultAtm TerminalId=\"7\" CodePage=\"DE\" DeviceId=\"2\" />" +
                "<Atm IpAddress=\"10.0.0.7\" TerminalId=\"7\" CodePage=\"FR\" DeviceId=\"1\" />" +
                "<Brd IpAddress=\"192.0.2.1\" ConnectionPort=\"1\" TxToBrdPort=\"2\" RecvTimeout=\"3\" TempFolder=\"T\" RecordingLanguage=\"ENGLISH\">" +
                "<Terminal Id=\"7\" Name=\"POS Input 7\" /></Brd>" +
                "<AtmListener TcpPort=\"7007\" RecvTimeout=\"500\" MaxSizeData=\"900\" AcceptsAny=\"1\" />" +
                "<DefaultAtmListener TcpPort=\"8000\" RecvTimeout=\"10\" MaxSizeData=\"20\" />" +
                "<Settings><Option>VRMTRACKID</Option><CameraPattern>4</CameraPattern></Settings></Service>", oRoot.OuterXml);

            // Each element is read back by its written position: 0 is the defaults, 1 the device,
            // 2 the Brd with its Terminal as first child, 3 the listener, 4 the listener defaults
            // and 5 the settings.
            ATMPOSDevices oDevicesRead = new ATMPOSDevices();
            oDevicesRead.Load(oRoot.ChildNodes[0]);
            ATMPOSDevice oDeviceRead = new ATMPOSDevice();
            oDeviceRead.Load(oRoot.ChildNodes[1]);
            BVMSDevices oBVMSRead = new BVMSDevices();
            oBVMSRead.Load(oRoot.ChildNodes[2]);
            BVMSDeviceTerminal oTerminalRead = new BVMSDeviceTerminal();
            oTerminalRead.Load(oRoot.ChildNodes[2].FirstChild);
            ATMPOSListener oListenerRead = new ATMPOSListener();
            oListenerRead.Load(oRoot.ChildNodes[3]);
            ATMPOSListeners oListenersRead = new ATMPOSListeners();
            oListenersRead.Load(oRoot.ChildNodes[4]);
            Settings oSettingsRead = new Settings();
            oSettingsRead.Load(oRoot.ChildNodes[5]);
            Assert.Equal("7 DE 2", string.Join(" ", oDevicesRead.DefaultTerminalID, oDevicesRead.DefaultCodePage, oDevicesRead.DefaultCharacterHandling));
            Assert.Equal("10.0.0.7 7 FR 1", string.Join(" ", oDeviceRead.IPAddress, oDeviceRead.TerminalID, oDeviceRead.CodePage, oDeviceRead.CharacterHandling));
            Assert.Equal("192.0.2.1 1 2 3 T ENGLISH", string.Join(" ", oBVMSRead.IpAddress, oBVMSRead.ConnectionPort, oBVMSRead.TxToBrdPort, oBVMSRead.RecvTimeout, oBVMSRead.TempFolder, oBVMSRead.RecordingLanguage));
            Assert.Equal("7 POS Input 7", oTerminalRead.Id + " " + oTerminalRead.Name);
            Assert.Equal("7007 500 900 1", string.Join(" ", oListenerRead.TcpPort, oListenerRead.RecvTimeout, oListenerRead.MaxSizeData, oListenerRead.AcceptsAny));
            Assert.Equal("8000 10 20", string.Join(" ", oListenersRead.DefaultTcpPort, oListenersRead.DefaultRecvTimeout, oListenersRead.DefaultMaxSizeData));
            Assert.Equal(AssetIdOption.VRMTRACKID, oSettingsRead.AssetOption);
            Assert.Equal("4", oSettingsRead.CameraPattern);
        }

        [Fact]
        public void Load_MatchesNamesWithoutCase_AndKeepsWhatIsAbsent()
        {
            XmlDocument oDocument = new XmlDocument();
            // One element carries attribute names in mixed case. "ID" and "terminalID" sit side by
            // side, so each class must pick its own attribute: Id for the terminal and TerminalId
            // for the device.
            oDocument.LoadXml("<X TCPPORT='9' ipaddress='192.0.2.5' ID='3' terminalID='4'><Option>NONE</Option></X>");
            XmlNode oNode = oDocument.DocumentElement;

            // RecvTimeout is absent here, so the listener keeps its preset "500".
            ATMPOSListener oListener = new ATMPOSListener { RecvTimeout = "500" };
            oListener.Load(oNode);
            Assert.Equal("9 500", oListener.TcpPort + " " + oListener.RecvTimeout);
            // With no preset, the assertions expect "1000" for the absent RecvTimeout and "4201"
            // for the absent ConnectionPort.
            ATMPOSListeners oListeners = new ATMPOSListeners();
            oListeners.Load(oNode);
            Assert.Equal("9 1000", oListeners.DefaultTcpPort + " " + oListeners.DefaultRecvTimeout);
            BVMSDevices oBVMS = new BVMSDevices();
            oBVMS.Load(oNode);
            Assert.Equal("192.0.2.5 4201", oBVMS.IpAddress + " " + oBVMS.ConnectionPort);
            // The terminal reads its Id from "ID" as 3 and keeps its preset name. The device reads
            // "terminalID" as 4, not "ID", and keeps its code page.
            BVMSDeviceTerminal oTerminal = new BVMSDeviceTerminal { Name = "POS Input 3" };
            oTerminal.Load(oNode);
            Assert.Equal("3 POS Input 3", oTerminal.Id + " " + oTerminal.Name);
            ATMPOSDevice oDevice = new ATMPOSDevice { CodePage = "US" };
            oDevice.Load(oNode);
            Assert.Equal("192.0.2.5 4 US", string.Join(" ", oDevice.IPAddress, oDevice.TerminalID, oDevice.CodePage));
            // ATMPOSDevices takes DefaultTerminalID from the same "terminalID". DefaultCodePage is
            // expected to be "US" even though no code page is present.
            ATMPOSDevices oDevices = new ATMPOSDevices();
            oDevices.Load(oNode);
            Assert.Equal("4 US", oDevices.DefaultTerminalID + " " + oDevices.DefaultCodePage);
            // The Option child says NONE, yet the assertions expect the stored VRMTRACKID and
            // pattern "5" to stay.
            Settings oSettings = new Settings { AssetOption = AssetIdOption.VRMTRACKID, CameraPattern = "5" };
            oSettings.Load(oNode);
            Assert.Equal(AssetIdOption.VRMTRACKID, oSettings.AssetOption);
            Assert.Equal("5", oSettings.CameraPattern);
        }
    }
}
