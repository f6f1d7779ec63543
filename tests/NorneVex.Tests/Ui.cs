using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using WelreVex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorneVex.Tests
{
    /// <summary>
    /// Drives the program's windows as a user does: menu items and buttons by their text, labels
    /// by their name, and the modal dialogs that an action opens answered in turn (under Mono,
    /// where message boxes and file dialogs are forms too).
    /// </summary>
    static class Ui
    {
        public const string OneDevice = "<Service><Atm IpAddress='10.0.0.1' TerminalId='1'/>" +
            "<Brd><Terminal Id='1' Name='POS Input 1'/></Brd><AtmListener TcpPort='7112'/></Service>";
        public const string TwoDevices = "<Service><Atm IpAddress='10.0.0.1' TerminalId='1'/><Atm IpAddress='10.0.0.2' TerminalId='2'/>" +
            "<Brd><Terminal Id='1'/><Terminal Id='2'/></Brd><AtmListener TcpPort='7112'/><AtmListener TcpPort='7113'/></Service>";

        /// <summary>A new working folder with the files that the program reads from it.</summary>
        public static string Folder(string strService)
        {
            string strFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(strFolder);
            foreach (string strFile in new[] { "Service-Comments.xml", "Restart ATMPOS Service.bat" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strFile), Path.Combine(strFolder, strFile));
            if (strService != null)
                File.WriteAllText(Path.Combine(strFolder, "Service.xml"), strService);
            Environment.CurrentDirectory = strFolder;
            return strFolder;
        }

        public static CConfiguratorMainForm Open(Settings oSettings, params Action<Form>[] answers)
        {
            CConfiguratorMainForm oForm = null;
            Answer(() => { oForm = new CConfiguratorMainForm(oSettings); oForm.Show(); }, answers);
            return oForm;
        }

        /// <summary>
        /// Runs the action; each modal dialog that it opens goes to the next answer. A dialog
        /// with no answer left, or an answer that throws, closes the dialog and fails the test.
        /// </summary>
        public static void Answer(Action action, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            Form oLast = null;
            Exception oError = null;
            using (Timer oTimer = new Timer { Interval = 50 })
            {
                oTimer.Tick += (sender, e) =>
                {
                    Form oTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (oTop == null || oTop == oLast)
                        return;
                    oLast = oTop;
                    Action<Form> answer = queue.Count == 0 ? null : queue.Dequeue();
                    // Answered after this tick, since a dialog that the answer opens needs the timer.
                    oTop.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            if (answer == null)
                                throw new InvalidOperationException("Unexpected dialog: " + oTop.Text + " " + Message(oTop));
                            answer(oTop);
                        }
                        catch (Exception ex)
                        {
                            oError = oError ?? ex;
                            oTop.DialogResult = DialogResult.Cancel;
                        }
                    }));
                };
                oTimer.Start();
                action();
            }
            if (oError != null)
                throw new Exception("While answering a dialog", oError);
            Assert.Empty(queue);
        }

        /// <summary>Answers a message box that says strText with the button strButton.</summary>
        public static Action<Form> Say(string strText, string strButton)
        {
            return f => { Assert.Equal(strText, Message(f)); Press(f, strButton); };
        }

        /// <summary>Fills in the device dialog and presses OK.</summary>
        public static Action<Form> Device(string strIPAddress, string strPort, string strTerminalID)
        {
            return f =>
            {
                ATMPOSDeviceProperties oDialog = (ATMPOSDeviceProperties)f;
                oDialog.IPAddress = strIPAddress;
                oDialog.ListenerPort = strPort;
                oDialog.TerminalID = strTerminalID;
                Press(f, "OK");
            };
        }

        /// <summary>Gives a file dialog the path and presses strButton (Open or Save).</summary>
        public static Action<Form> ChooseFile(string strPath, string strButton)
        {
            return f =>
            {
                All(f).OfType<ComboBox>().Single(c => c.Text.Length == 0).Text = strPath;
                Press(f, strButton);
            };
        }

        public static string Message(Form oMessageBox)
        {
            FieldInfo oText = oMessageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return oText == null ? null : (string)oText.GetValue(oMessageBox);
        }

        public static void Press(Control oParent, string strText)
        {
            All(oParent).OfType<Button>().Single(b => b.Text == strText && b.Visible).PerformClick();
        }

        public static ToolStripMenuItem Item(Form oForm, string strMenu, string strItem)
        {
            ToolStripMenuItem oMenu = oForm.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == strMenu);
            return oMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == strItem);
        }

        public static void Menu(Form oForm, string strMenu, string strItem)
        {
            Item(oForm, strMenu, strItem).PerformClick();
        }

        public static Control Find(Control oParent, string strName)
        {
            return oParent.Controls.Find(strName, true).Single();
        }

        public static void Select(CConfiguratorMainForm oForm, string strTerminalID)
        {
            oForm.m_ctlDevicesTree.SelectedNode = oForm.m_ctlDevicesTree.Nodes[0].Nodes[strTerminalID];
        }

        public static string[] Nodes(CConfiguratorMainForm oForm)
        {
            return oForm.m_ctlDevicesTree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>The Device Properties panel: IP address, port and terminal ID.</summary>
        public static string[] DevicePanel(CConfiguratorMainForm oForm)
        {
            return new[] { "m_label_DeviceIpAddress", "m_label_DevicePort", "m_label_DeviceTerminalID" }.Select(n => Find(oForm, n).Text).ToArray();
        }

        public static XmlDocument Xml(string strPath)
        {
            XmlDocument oDocument = new XmlDocument();
            oDocument.Load(strPath);
            return oDocument;
        }

        public static IEnumerable<Control> All(Control oParent)
        {
            foreach (Control c in oParent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}
