/*
 * End-to-end UI tests that drive CConfiguratorMainForm and its dialogs, each starting from a
 * freshly prepared folder. They check the tree's node texts, the server and device panels, the
 * title bar and the XML written back. Message texts and dialog types are listed in the order each
 * action is expected to raise them. A title ending in " *" marks unsaved changes, and "(Read
 * Only)" marks a file with that attribute. The save question names the loaded file when there is
 * one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using WelreVex;
using Xunit;

namespace NorneVex.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void Start_FillsSettingsFromOptions_AndLoadsServiceXml()
        {
            Ui.Folder(Ui.OneDevice);
            // Program.Main is private and static, so it is reached by reflection and run twice in
            // the same process, once for each command-line option.
            MethodInfo oMain = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            string strSeen = null;
            using (System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // A WinForms timer ticks on the UI thread, so Tick fires only while a message loop
                // runs inside Main. It records the title and tree nodes of the first visible main
                // form and closes that form. A form that is not yet visible is left for a later
                // tick.
                oTimer.Tick += (sender, e) =>
                {
                    CConfiguratorMainForm oForm = Application.OpenForms.OfType<CConfiguratorMainForm>().FirstOrDefault(f => f.Visible);
                    if (oForm == null)
                        return;
                    strSeen = oForm.Text + "|" + string.Join("|", Ui.Nodes(oForm));
                    oForm.Close();
                };
                oTimer.Start();
                oMain.Invoke(null, new object[] { new[] { "/T" } });
                // After "/T" the track-ID option is chosen and no camera pattern is set.
                Assert.Equal(AssetIdOption.VRMTRACKID, Program._AssetIdOption);
                Assert.Null(Program.CameraPattern);
                oMain.Invoke(null, new object[] { new[] { "/P:3" } });
            }
            // The "/P:3" run keeps the option and sets the pattern to the text after the colon.
            // strSeen holds only this second run's snapshot, because each tick overwrites it.
            Assert.Equal(AssetIdOption.VRMTRACKID, Program._AssetIdOption);
            Assert.Equal("3", Program.CameraPattern);
            Assert.Equal("Ixdalin ATM/POS Configurator - Service.xml|ATM/POS Device: 1", strSeen);
        }

        [Fact]
        public void Load_AsksToSaveChanges_ThenListsTheFilesDevices()
        {
            string strOther = Path.Combine(Ui.Folder(Ui.OneDevice), "Other.xml");
            File.WriteAllText(strOther, "<Service><Atm IpAddress='10.0.0.3' TerminalId='3'/><Atm IpAddress='10.0.0.4' TerminalId='4'/>" +
                "<Brd IpAddress='192.0.2.9'><Terminal Id='3'/><Terminal Id='4'/></Brd><AtmListener TcpPort='7003'/><AtmListener TcpPort='7004'/></Service>");
            // The read-only attribute is what the "(Read Only)" title suffix checked below
            // reflects.
            File.SetAttributes(strOther, FileAttributes.ReadOnly);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                // Adding device 9 marks the configuration changed, which is why the load first
                // asks about saving Service.xml. Answering No drops device 9.
                oForm.AddDevice(new ATMPOSDevice { TerminalID = "9" }, false);
                Ui.Answer(() => Ui.Menu(oForm, "File", "Load Configuration"),
                    Ui.Say("Do you want to save the changes in Service.xml?", "No"), Ui.ChooseFile(strOther, "Open"));

                Assert.Equal(new[] { "ATM/POS Device: 3", "ATM/POS Device: 4" }, Ui.Nodes(oForm));
                Assert.Equal("Ixdalin ATM/POS Configurator - Other.xml (Read Only)", oForm.Text);
                // The server label takes the Brd element's IpAddress from the loaded file.
                Assert.Equal("192.0.2.9", Ui.Find(oForm, "m_label_BVMSIPAddress").Text);
                Ui.Select(oForm, "4");
                // The only link in the file between device 4 and port 7004 is that each is the
                // second of its kind.
                Assert.Equal(new[] { "10.0.0.4", "7004", "4" }, Ui.DevicePanel(oForm));

                // A terminal ID that stands twice makes the file invalid.
                string strTwice = Path.Combine(Path.GetDirectoryName(strOther), "Twice.xml");
                File.WriteAllText(strTwice, "<Service><Atm TerminalId='3'/><Atm TerminalId='3'/></Service>");
                // This load expects no save question, because nothing changed after the first
                // load. After the error the tree is left empty rather than still holding devices 3
                // and 4.
                Ui.Answer(() => Ui.Menu(oForm, "File", "Load Configuration"),
                    Ui.ChooseFile(strTwice, "Open"), Ui.Say("Config file invalid or invalid file format", "OK"));
                Assert.Empty(Ui.Nodes(oForm));
            }
        }

        [Fact]
        public void Save_WritesEveryElement_AndRestartsTheService()
        {
            string strFolder = Ui.Folder(Ui.OneDevice);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                // Device 2 joins device 1 from the prepared folder, and its BVMSDeviceTerminal is
                // what gives Brd a Terminal with Id 2.
                oForm.AddDevice(new ATMPOSDevice { TerminalID = "2", BVMSDeviceTerminal = new BVMSDeviceTerminal { Id = "2" } }, false);
                Ui.Menu(oForm, "File", "Save Configuration");
                // The title without " *" shows that the save cleared the changed state.
                Assert.Equal("Ixdalin ATM/POS Configurator - Service.xml", oForm.Text);
            }
            XmlDocument oSaved = Ui.Xml(Path.Combine(strFolder, "Service.xml"));
            // The document's second child is expected to be a comment carrying the comments file's
            // text. The element order checked next puts the defaults first, then the devices, Brd,
            // and one AtmListener per device.
            Assert.Contains("Service.xml configures the ATM/POS service.", oSaved.ChildNodes[1].Value);
            XmlNode oService = oSaved.DocumentElement;
            Assert.Equal("DefaultAtm Atm Atm Brd AtmListener AtmListener", string.Join(" ", oService.ChildNodes.Cast<XmlNode>().Select(n => n.Name)));
            Assert.Equal("1 2", string.Join(" ", oService.SelectNodes("Brd/Terminal/@Id").Cast<XmlNode>().Select(n => n.Value)));
            string strLog = Path.Combine(strFolder, "restart.log");
            // The restart is seen only through restart.log, which may appear after the save
            // returns. It is polled every 50 ms for up to 100 tries, about 5 seconds, before its
            // single line is compared.
            for (int i = 0; i < 100 && !File.Exists(strLog); i++)
                Thread.Sleep(50);
            Assert.Equal("AtmPosService", File.ReadAllText(strLog).Trim());

            // Without the comments file no comment is written. An opened file that cannot be
            // written (immutable) goes to the save dialog after the error, a removed one at once.
            File.Delete(Path.Combine(strFolder, "Service-Comments.xml"));
            string strService = Path.Combine(strFolder, "Service.xml");
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                // chattr +i makes Service.xml immutable, so writing it fails. The finally block
                // clears the flag even if the exchange fails, so the folder can still be changed
                // afterwards.
                Process.Start("chattr", "+i \"" + strService + "\"").WaitForExit();
                try
                {
                    oForm.AddDevice(new ATMPOSDevice { TerminalID = "3" }, false);
                    // After the error the save dialog is expected, and the save to New.xml makes
                    // it the form's current file.
                    Ui.Answer(() => Ui.Menu(oForm, "File", "Save Configuration"),
                        f => { Assert.Equal("Error saving file", f.Text); Ui.Press(f, "OK"); }, Ui.ChooseFile(Path.Combine(strFolder, "New.xml"), "Save"));
                }
                finally
                {
                    Process.Start("chattr", "-i \"" + strService + "\"").WaitForExit();
                }
                // Deleting New.xml removes the form's current file, so the next save is expected
                // to open the save dialog straight away.
                File.Delete(Path.Combine(strFolder, "New.xml"));
                oForm.AddDevice(new ATMPOSDevice { TerminalID = "4" }, false);
                Ui.Answer(() => Ui.Menu(oForm, "File", "Save Configuration"), Ui.ChooseFile(Path.Combine(strFolder, "Other.xml"), "Save"));
            }
            // With no comments file no comment node is written, so the root element moves into the
            // second position that the comment held before.
            Assert.Equal("Service", Ui.Xml(Path.Combine(strFolder, "Other.xml")).ChildNodes[1].Name);
        }

        [Fact]
        public void AddDevice_RefusesEmptyAddressBadAndTakenIds_ThenAddsWithDefaults()
        {
            string strFolder = Ui.Folder(Ui.OneDevice);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                // Four entries in turn. An empty address fails the dialog's own check. "007" reads
                // back as "7" and fails the ID check. "1" passes the dialog but is already a node
                // from the prepared folder. Only "2" is added.
                Ui.Answer(() => Ui.Press(oForm, "Add ATM/POS Device"),
                    Ui.Device("", "7200", "2"), Ui.Say("The IP address is required.", "OK"),
                    Ui.Device("10.0.0.2", "7200", "007"), Ui.Say("The terminal ID must be a whole number such as 12.", "OK"),
                    Ui.Device("10.0.0.2", "7200", "1"), Ui.Say("Device 1 is already in the tree", "OK"),
                    Ui.Device("10.0.0.2", "7200", "2"));
                Assert.Equal(new[] { "ATM/POS Device: 1", "ATM/POS Device: 2" }, Ui.Nodes(oForm));
                Ui.Menu(oForm, "File", "Save Configuration");
            }
            XmlNode oService = Ui.Xml(Path.Combine(strFolder, "Service.xml")).DocumentElement;
            // Fields the dialog does not set come out as CodePage "US" and DeviceId "0". The new
            // Brd terminal is named "POS Input " plus its ID, and the entered port lands on the
            // second AtmListener.
            Assert.Equal("<Atm IpAddress=\"10.0.0.2\" TerminalId=\"2\" CodePage=\"US\" DeviceId=\"0\" />", oService.SelectSingleNode("Atm[@TerminalId='2']").OuterXml);
            Assert.Equal("POS Input 2", oService.SelectSingleNode("Brd/Terminal[@Id='2']/@Name").Value);
            Assert.Equal("7200", oService.SelectSingleNode("AtmListener[2]/@TcpPort").Value);
        }

        [Fact]
        public void ConfigureDevice_StoresItsFields_AndMovesAChangedIdToItsNewKey()
        {
            string strFolder = Ui.Folder(Ui.TwoDevices);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                Ui.Select(oForm, "1");
                // The dialog opens filled with the selected device's values. Changing the ID from
                // 1 to 5 replaces node 1 with node 5, and the panel shows the new values.
                Ui.Answer(() => Ui.Press(oForm, "Configure ATM/POS Device"), f =>
                {
                    ATMPOSDeviceProperties oDialog = (ATMPOSDeviceProperties)f;
                    Assert.Equal(new[] { "10.0.0.1", "7112", "1" }, new[] { oDialog.IPAddress, oDialog.ListenerPort, oDialog.TerminalID });
                    Ui.Device("10.0.0.5", "7005", "5")(f);
                });
                Assert.Equal(new[] { "ATM/POS Device: 2", "ATM/POS Device: 5" }, Ui.Nodes(oForm));
                Assert.Equal(new[] { "10.0.0.5", "7005", "5" }, Ui.DevicePanel(oForm));

                Ui.Select(oForm, "2");
                // Giving device 2 the ID 5, which is now taken, is refused after the dialog
                // closes. Device 2 then keeps all of its old values, including the address and
                // port, not only its ID.
                Ui.Answer(() => Ui.Menu(oForm, "Devices...", "Configure..."),
                    Ui.Device("10.0.0.9", "7009", "5"), Ui.Say("Device 5 is already in the tree", "OK"));
                Assert.Equal(new[] { "10.0.0.2", "7113", "2" }, Ui.DevicePanel(oForm));

                // Saving and loading back shows that the new key was written, and that the Brd
                // terminal is named after the new ID.
                Ui.Menu(oForm, "File", "Save Configuration");
                Ui.Answer(() => Ui.Menu(oForm, "File", "Load Configuration"), Ui.ChooseFile(Path.Combine(strFolder, "Service.xml"), "Open"));
                Assert.Equal(new[] { "ATM/POS Device: 2", "ATM/POS Device: 5" }, Ui.Nodes(oForm));
            }
            Assert.Equal("POS Input 5", Ui.Xml(Path.Combine(strFolder, "Service.xml")).SelectSingleNode("Service/Brd/Terminal[@Id='5']/@Name").Value);
        }

        [Fact]
        public void ConfigureServer_ChangesTheBvmsAddress()
        {
            Ui.Folder(Ui.OneDevice);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                // The dialog is filled with the address from the prepared file. After OK the
                // server label shows the new address, and the title gains " *" because the change
                // is not yet saved.
                Ui.Answer(() => Ui.Press(oForm, "Configure Server"), f =>
                {
                    ATMPOSDeviceSettingsForm oDialog = (ATMPOSDeviceSettingsForm)f;
                    Assert.Equal("127.0.0.1", oDialog.BVMSIPAddress);
                    oDialog.BVMSIPAddress = "192.0.2.7";
                    Ui.Press(f, "OK");
                });
                Assert.Equal("192.0.2.7", Ui.Find(oForm, "m_label_BVMSIPAddress").Text);
                Assert.EndsWith(" *", oForm.Text);
            }
        }

        [Fact]
        public void DeleteDevice_AsksThenRemovesIt_AfterItsIdChanged()
        {
            Ui.Folder(Ui.OneDevice);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                Ui.Select(oForm, "1");
                // The ID changes from 1 to 5 first, so the confirmation and the removal must use
                // the device's current key. The prompt naming 5 shows that they do.
                Ui.Answer(() => Ui.Press(oForm, "Configure ATM/POS Device"), Ui.Device("10.0.0.1", "7112", "5"));
                // Answering No keeps the device. Answering Yes through the button removes it, and
                // with no device left the server panel shows again.
                Ui.Answer(() => Ui.Menu(oForm, "Devices...", "Delete..."), Ui.Say("Are you sure you want to remove device 5?", "No"));
                Assert.Equal(new[] { "ATM/POS Device: 5" }, Ui.Nodes(oForm));
                Ui.Answer(() => Ui.Press(oForm, "Delete ATM/POS Device"), Ui.Say("Are you sure you want to remove device 5?", "Yes"));
                Assert.Empty(Ui.Nodes(oForm));
                Assert.True(Ui.Find(oForm, "m_ctlDefaultPropertiesGroup").Visible);
            }
        }

        [Fact]
        public void RemoveAll_AsksThenEmptiesTheConfiguration()
        {
            Ui.Folder(Ui.TwoDevices);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                Ui.Select(oForm, "1");
                // The ID change comes first, so Remove All is checked after the device's key has
                // moved. Once confirmed, the tree is empty and the server panel is back.
                Ui.Answer(() => Ui.Press(oForm, "Configure ATM/POS Device"), Ui.Device("10.0.0.1", "7112", "5"));
                Ui.Answer(() => Ui.Menu(oForm, "Devices...", "Remove All..."),
                    Ui.Say("Are you sure you want to remove all devices from current configuration?", "Yes"));
                Assert.Empty(Ui.Nodes(oForm));
                Assert.True(Ui.Find(oForm, "m_ctlDefaultPropertiesGroup").Visible);
            }
        }

        [Fact]
        public void SelectingANode_ShowsServerOrDeviceProperties()
        {
            Ui.Folder(Ui.OneDevice);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                // With nothing selected, the server panel shows, Add is enabled and Delete is
                // disabled. Selecting device 1 swaps the panels and both menu items. "Add.." is
                // the item's text as it stands.
                Assert.True(Ui.Find(oForm, "m_ctlDefaultPropertiesGroup").Visible);
                Assert.False(Ui.Find(oForm, "m_ctlDevicePropertiesGroup").Visible);
                Assert.Equal("127.0.0.1", Ui.Find(oForm, "m_label_BVMSIPAddress").Text);
                Assert.True(Ui.Item(oForm, "Devices...", "Add..").Enabled);
                Assert.False(Ui.Item(oForm, "Devices...", "Delete...").Enabled);

                Ui.Select(oForm, "1");
                Assert.False(Ui.Find(oForm, "m_ctlDefaultPropertiesGroup").Visible);
                Assert.Equal(new[] { "10.0.0.1", "7112", "1" }, Ui.DevicePanel(oForm));
                Assert.False(Ui.Item(oForm, "Devices...", "Add..").Enabled);
                Assert.True(Ui.Item(oForm, "Devices...", "Delete...").Enabled);
            }
        }

        [Fact]
        public void Close_WithUnsavedChanges_AsksToSaveThem_UnnamedInANewFile()
        {
            // The folder's file holds text that is not a configuration, so opening reports it as
            // invalid and then raises the device dialog. The entry made there becomes the only
            // device.
            string strFolder = Ui.Folder("not a configuration");
            CConfiguratorMainForm oForm = Ui.Open(new Settings(),
                Ui.Say("Config file invalid or invalid file format", "OK"), Ui.Device("10.0.0.2", "7200", "2"));
            Assert.Equal(new[] { "ATM/POS Device: 2" }, Ui.Nodes(oForm));

            // Answering Yes and then cancelling the save dialog keeps the form open, and so does
            // answering Cancel to the question. Answering Yes and choosing a file closes and
            // disposes the form. The question names no file, since none was loaded.
            Ui.Answer(oForm.Close, Ui.Say("Do you want to save the changes?", "Yes"), f => Ui.Press(f, "Cancel"));
            Assert.False(oForm.IsDisposed);
            Ui.Answer(oForm.Close, Ui.Say("Do you want to save the changes?", "Cancel"));
            Assert.False(oForm.IsDisposed);
            Ui.Answer(oForm.Close, Ui.Say("Do you want to save the changes?", "Yes"), Ui.ChooseFile(Path.Combine(strFolder, "New.xml"), "Save"));
            Assert.True(oForm.IsDisposed);
            // New.xml holds the device entered when the form opened.
            Assert.Equal("2", Ui.Xml(Path.Combine(strFolder, "New.xml")).SelectSingleNode("Service/Atm/@TerminalId").Value);
        }

        [Fact]
        public void About_ShowsNameAndVersion_AndOkClosesIt()
        {
            Ui.Folder(Ui.OneDevice);
            using (CConfiguratorMainForm oForm = Ui.Open(new Settings()))
            {
                // The about box is shown modeless, so the menu call returns with it still open,
                // and it is found among Application.OpenForms.
                Ui.Menu(oForm, "Help", "About");
                AboutBox oAbout = Application.OpenForms.OfType<AboutBox>().Single();
                // The texts in control order are the product name label, the version label and the
                // OK button.
                Assert.Equal("NorneVex|Version 1.0.0|OK", string.Join("|", Ui.All(oAbout).Select(c => c.Text)));
                Ui.Press(oAbout, "OK");
                // OK closes the box, and because it was shown modeless, the close also disposes
                // it.
                Assert.True(oAbout.IsDisposed);
            }
        }

        [Fact]
        public void UserGuide_StandsInTheProgramsFolder()
        {
            // A PDF file begins with "%PDF", so the first characters read as text are enough to
            // identify it.
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATM POS Service User Guide.pdf")));
        }

        [Fact]
        public void Settings_AcceptStoresTheChoice_CancelLeavesIt()
        {
            Ui.Folder(Ui.OneDevice);
            // Although the option is VRMTRACKID, the pattern radio button is expected to be
            // checked, because a pattern is set.
            Settings oSettings = new Settings { AssetOption = AssetIdOption.VRMTRACKID, CameraPattern = "3" };
            using (CConfiguratorMainForm oForm = Ui.Open(oSettings))
            {
                Ui.Answer(() => Ui.Menu(oForm, "File", "Settings..."), f =>
                {
                    Assert.True(((RadioButton)Ui.Find(f, "PatternButton")).Checked);
                    Assert.Equal("3", Ui.Find(f, "Pattern").Text);
                    ((RadioButton)Ui.Find(f, "TrackIDButton")).Checked = true;
                    // Accepting with Track ID chosen stores VRMTRACKID and clears the pattern to
                    // "".
                    Ui.Press(f, "Accept");
                });
                Assert.Equal(AssetIdOption.VRMTRACKID, oSettings.AssetOption);
                Assert.Equal("", oSettings.CameraPattern);

                Ui.Answer(() => Ui.Menu(oForm, "File", "Settings..."), f =>
                {
                    Assert.True(((RadioButton)Ui.Find(f, "TrackIDButton")).Checked);
                    ((RadioButton)Ui.Find(f, "IncrementalButton")).Checked = true;
                    // Cancel drops the Incremental choice, so the stored option stays as it was.
                    Ui.Press(f, "Cancel");
                });
                Assert.Equal(AssetIdOption.VRMTRACKID, oSettings.AssetOption);
            }
        }
    }
}
