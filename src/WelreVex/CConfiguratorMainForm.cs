/*
 * Runs the configurator's main window: it reads an XML configuration into a map of ATM/POS devices
 * keyed by terminal ID, shows each key as a child node under the tree's single root, edits devices
 * through dialogs and writes the map back to XML. Tree node names always equal map keys, so every
 * handler that acts on the selected node looks its device up by the node's Name. The enabled state
 * of the Save menu item serves as the unsaved-changes flag: edits set it through
 * TheChangesShouldBeSaved, and the load and close handlers read it before discarding anything.
 * After a successful write the form starts a batch file to restart a service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;

namespace WelreVex
{
	/// <summary>
	/// Holds the two device collections plus the current file name, which stays empty until a load
	/// or save succeeds; the empty name is what routes a save through the file dialog.
	/// </summary>
	public class CConfiguratorMainForm : System.Windows.Forms.Form
	{
		//
		// Data

		private ATMPOSDevices 	m_ATMPOSDevices 	= new ATMPOSDevices();
		/// <summary>
		/// Holds the Brd section and the server IP address shown in the server panel; it is loaded
		/// from and serialized back into the same file as the devices.
		/// </summary>
		private BVMSDevices		m_BVMSDevices 		= new BVMSDevices();

		/// <summary>
		/// Base of the window title; loading and saving append " - " and the file name, and
		/// TheChangesShouldBeSaved appends or strips " *".
		/// </summary>
		private const string m_cstrMainFormName		= "Ixdalin ATM/POS Configurator";
		private string		 m_strOpenedFileName 	= ""; // If no file has been loaded or saved yet, this var is empty.
		/// <summary>
		/// Only handed on to SettingsForm; nothing in this form reads it.
		/// </summary>
		private Settings _settings;
		//
		// UI
		//

		private System.Windows.Forms.MenuStrip 		m_ctlMainMenu;
		/// <summary>
		/// Its Enabled state is the dirty flag, set only through TheChangesShouldBeSaved and tested
		/// by the closing and load handlers.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem 	m_menuItemSave;
		private System.Windows.Forms.ToolStripMenuItem 		m_menuItemExit;
		private System.Windows.Forms.ToolStripMenuItem 	m_menuItemAbout;
		private System.Windows.Forms.StatusStrip 			m_ctlStatusBar;
		private System.Windows.Forms.ToolStripStatusLabel 	m_ctlStatusText;
		private System.Windows.Forms.GroupBox 			m_ctlDevicePropertiesGroup;
		private System.Windows.Forms.Label 				m_label_DeviceTerminalID;
		private System.Windows.Forms.Label 				m_label_DeviceIpAddress;
		public  System.Windows.Forms.ToolStripProgressBar m_ctlProgressBar;
		private System.Windows.Forms.ImageList 			m_imageListIcons;

		/// <summary>
		/// Nodes[0] is the root created in InitializeComponent; each device is a direct child whose
		/// Name is its terminal ID, the same string used as the key in m_mapDevices.
		/// </summary>
		public  System.Windows.Forms.TreeView 			m_ctlDevicesTree;

		private System.Windows.Forms.ToolStripMenuItem 		m_menuItemLoad;
		private System.Windows.Forms.ContextMenuStrip 		m_menuContextRoot;
		private System.Windows.Forms.ToolStripMenuItem 		m_menuContextRootItemAddDevice;
		private System.Windows.Forms.ToolStripMenuItem 		m_menuContextRootItemRemoveAll;
		private System.Windows.Forms.Button 				m_button_DeleteATMPOSDevice;
		private System.Windows.Forms.Label 				m_label_DevicePort;
		private System.Windows.Forms.ToolStripMenuItem 		m_menuContextConfigureDevice;
		private System.Windows.Forms.GroupBox 			m_ctlDefaultPropertiesGroup;
		public  System.Windows.Forms.TreeView 			m_ctlAllDeviceInfoTree;
		private System.Windows.Forms.Label 				m_label_BVMSIPAddress;
		private System.Windows.Forms.Label 				label1;
		private System.Windows.Forms.Button 				m_button_ConfigureATMPOSDevice;
		private System.Windows.Forms.Button 				m_button_ConfigureServerDevice;
		private System.Windows.Forms.Button 				m_button_AddATMPOSDevice;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem devicesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeAllDevicesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem userGuideToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemSettings;


		/// <summary>
		/// Builds the controls, then tries Service.xml relative to the working directory; if the
		/// map ends up empty, the add-device dialog opens before the form is first shown.
		/// </summary>
		public CConfiguratorMainForm(Settings settings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			_settings = settings;
			//
			// First Thing to do
			//

			this.Text = m_cstrMainFormName;

			// load service.xml by default
			m_strOpenedFileName = "Service.xml";
			if( !LoadConfiguration( m_strOpenedFileName ) )
				//if not successful reset the file name. this is to avoid the overwrite of service.xml
				//if ever user  do not cancel dialog and press save button.
				m_strOpenedFileName = "";

			// Also reached after a successful load of a file that has no atm entries.
			if (m_ATMPOSDevices.m_mapDevices.Count() == 0)
			    AddDeviceDialog();
		}

		private void m_menuItemAddATMPOSDevice_Click(object sender, EventArgs e)
		{
			// The same handler serves the Devices menu, the context menu and the Add button, so it
			// checks that the root is selected rather than trusting the caller.
			if( m_ctlDevicesTree.SelectedNode != m_ctlDevicesTree.Nodes[0] ) 
			{
				return;
			}
			AddDeviceDialog();
		}

		/// <summary>
		/// Repeats the dialog until the user cancels or AddDevice accepts the new device; a
		/// duplicate ID shows a message and reopens the dialog. It returns the last dialog result,
		/// so OK always means a device was added.
		/// </summary>
		public DialogResult AddDeviceDialog()
		{
			ATMPOSDeviceProperties 	addATMPOSDeviceDialog    = new ATMPOSDeviceProperties();
			DialogResult			ret 					 = DialogResult.Cancel;
			ATMPOSDevice 			oNewATMPOSDevice 		 = null;
			
			do 
			{
			    // Only the terminal ID is reset between passes, so a rejected duplicate is not
			    // offered again.
			    addATMPOSDeviceDialog.TerminalID = "";
				ret = addATMPOSDeviceDialog.ShowDialog();
				// A fresh device on every pass; after Cancel it stays empty, and the loop
				// condition stops before AddDevice sees it.
				oNewATMPOSDevice = new ATMPOSDevice();
				if( ret == DialogResult.OK )
					{										
                        oNewATMPOSDevice.IPAddress      = addATMPOSDeviceDialog.IPAddress;
                        oNewATMPOSDevice.TerminalID     = addATMPOSDeviceDialog.TerminalID;
                        // Code page and character handling are taken from the defaults read from
                        // the DefaultATM section, not from the dialog.
                        oNewATMPOSDevice.CodePage       = this.m_ATMPOSDevices.DefaultCodePage;
                        oNewATMPOSDevice.CharacterHandling = this.m_ATMPOSDevices.DefaultCharacterHandling;

                        // Create new BVMSDeviceTerminal and ATMPOSListener
                        oNewATMPOSDevice.BVMSDeviceTerminal = new BVMSDeviceTerminal();
                        // The terminal record shares the device's ID; for example, ID 17 gives Id
                        // 17 and Name "POS Input 17".
                        oNewATMPOSDevice.BVMSDeviceTerminal.Id = addATMPOSDeviceDialog.TerminalID;
                        oNewATMPOSDevice.BVMSDeviceTerminal.Name = "POS Input " + oNewATMPOSDevice.TerminalID;

                        oNewATMPOSDevice.ATMPOSListener = new ATMPOSListener();
                        oNewATMPOSDevice.ATMPOSListener.TcpPort = addATMPOSDeviceDialog.ListenerPort;
					}
			} 
			while ( ret == DialogResult.OK && !AddDevice(oNewATMPOSDevice, true) );

			return ret;
		}

		/// <summary>
		/// Inserts the device into the map and adds a matching child node, then refreshes and marks
		/// the form dirty; with an ID already present it returns false and changes nothing. The
		/// configure handler also uses it to place a renamed device under its new key.
		/// </summary>
		public bool AddDevice(ATMPOSDevice oNewDevice, bool bMessageBox)
		{
            if (this.m_ATMPOSDevices.m_mapDevices.ContainsKey(oNewDevice.TerminalID))
            {
                // failed to add because another device with the same key already exists
                if (bMessageBox)
                    MessageBox.Show("Device " + this.m_ATMPOSDevices.m_mapDevices[oNewDevice.TerminalID].TerminalID +
                                    " is already in the tree", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // The map key and the node Name must stay equal, because AfterSelect,
            // RemoveSelectedDevice and the configure handler find devices by node Name.
            this.m_ATMPOSDevices.m_mapDevices.Add(oNewDevice.TerminalID, oNewDevice);
            this.m_ctlDevicesTree.Nodes[0].Nodes.Add(oNewDevice.TerminalID, "ATM/POS Device: " + oNewDevice.TerminalID);
            this.UpdateUI();
            this.TheChangesShouldBeSaved(true);

            return true;
		}

		
		//
		// Event Handling Functions
		//
		private void m_menuItemAbout_Click(object sender, System.EventArgs e)
		{
			// Call the share About Box
			AboutBox ab = new AboutBox();
			// Shown modeless, so the main form stays usable while the box is open.
			ab.Show();
		}

		private void m_menuItemSettings_Click(object sender, System.EventArgs e)
		{
			new SettingsForm(_settings).ShowDialog();
		}

		private void m_menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void m_ctlDevicesTree_AfterSelect(object sender, TreeViewEventArgs args)
		{
			// To add a context menu to the top node, we must first get the reference to the 
			// node since the nodes[0] is NULL until this function gets called for the first non root node.
			m_ctlDevicesTree.SelectedNode.ContextMenuStrip  = m_menuContextRoot;
			// Exactly one of the two groups is visible at a time; the Load handler gives them the
			// same Top, so they swap in place.
			m_ctlDefaultPropertiesGroup.Visible             = (m_ctlDevicesTree.SelectedNode == m_ctlDevicesTree.Nodes[0]);
			m_ctlDevicePropertiesGroup.Visible              = !(m_ctlDevicesTree.SelectedNode == m_ctlDevicesTree.Nodes[0]);
			if( m_ctlDevicesTree.SelectedNode == m_ctlDevicesTree.Nodes[0] ) 
			{
				UpdateUI((ATMPOSDevice)null);
				return;
			}
			//update with nodes' selected
			UpdateUI( this.m_ATMPOSDevices.m_mapDevices[ m_ctlDevicesTree.SelectedNode.Name ] );
		}

		/// <summary>
		/// Asks only when Save is enabled. No closes without saving, Cancel keeps the form open,
		/// and Yes saves; cancelling the save dialog also keeps the form open.
		/// </summary>
		private void CConfiguratorMainForm_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			DialogResult iResult = DialogResult.No;

			if( m_menuItemSave.Enabled == true)
			{						
				iResult = MessageBox.Show("Do you want to save the changes?", CConfiguratorMainForm.m_cstrMainFormName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
			}
			// SaveConfigurationDialog returns Cancel only when its file dialog was cancelled, and
			// that feeds the check below.
			if( iResult == DialogResult.Yes )
				iResult = SaveConfigurationDialog();
			if( iResult == DialogResult.Cancel )
				e.Cancel = true;
		}

		private void m_menuItemLoad_Click(object sender, System.EventArgs e)
		{
			DialogResult iResult = DialogResult.No;

			// Unlike closing, an empty device list is not offered for saving here.
			if( m_menuItemSave.Enabled == true && m_ATMPOSDevices.m_mapDevices.Count != 0 )
			{
				// With a.xml open, the prompt reads "Do you want to save the changes in a.xml?";
				// with no file it ends at "changes?".
				string strFileSaveMessage = "Do you want to save the changes" + (m_strOpenedFileName.Length == 0 ? "?" : " in " + m_strOpenedFileName + "?");
				iResult = MessageBox.Show( strFileSaveMessage, CConfiguratorMainForm.m_cstrMainFormName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
			}
			//m_menuItemSave.Enabled will false if no changes for now
			if( iResult == DialogResult.Yes )
				iResult = SaveConfigurationDialog();
			if( iResult == DialogResult.Cancel )
				return;

			OpenFileDialog fileDlg = new OpenFileDialog();
			fileDlg.Filter = "Configuration Files|*.xml|All files|*.*";
			fileDlg.CheckFileExists = true;

			DialogResult ret = fileDlg.ShowDialog();
			if( ret == DialogResult.OK )
			{
				// LoadConfiguration clears the devices before reading, so a failed load leaves an
				// empty configuration with no file name.
				if( LoadConfiguration(fileDlg.FileName) )
					m_strOpenedFileName = fileDlg.FileName;
				else
					m_strOpenedFileName = "";
			}
		}

		/// <summary>
		/// Clears the form, parses the file, and reads the Service element in two passes: first the
		/// DefaultATM and Brd sections, then the atm, terminal and listener entries. It then
		/// rebuilds the device nodes and the title. It returns false for an unreadable file or a
		/// repeated terminal ID.
		/// </summary>
		private bool LoadConfiguration( string strFileName )
		{
			// Runs before parsing, so even a file that fails to load leaves no devices;
			// RemoveDevice also drops their tree nodes.
			RemoveAllDevices();

			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs or entities referenced by the file are not fetched.
			doc.XmlResolver = null;
			try
			{
				doc.Load( strFileName );
			}
			catch( Exception )
			{
				MessageBox.Show( @"Config file invalid or invalid file format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Only top-level elements named exactly "Service" are read; the names of their
			// children are compared case-insensitively.
			foreach (XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "Service")
				{
					foreach (XmlNode child in node.ChildNodes)
					{
						if (child.Name.ToLower() == "defaultatm")
							this.m_ATMPOSDevices.Load(child);
						else if (child.Name.ToLower() == "brd")
							this.m_BVMSDevices.Load(child);
					}
				}
			}

			// Counts listener entries seen so far; the n-th listener, counted from zero, goes to
			// the n-th device in the map's enumeration order.
			int iCounter = 0;
			// This pass handles entries in document order, so a Brd terminal can only attach to an
			// atm entry that appeared earlier in the file.
			foreach (XmlNode node in doc.ChildNodes)
			{
				if (node.Name == "Service")
				{
					foreach (XmlNode child in node.ChildNodes)
					{
                        if (child.Name.ToLower() == "atm")
                        {
                            ATMPOSDevice oNewDevice = new ATMPOSDevice();
                            oNewDevice.Load(child);
                            // A repeated TerminalID makes the file invalid; the load fails with no devices.
                            if (this.m_ATMPOSDevices.m_mapDevices.ContainsKey(oNewDevice.TerminalID))
                            {
                                this.m_ATMPOSDevices.m_mapDevices.Clear();
                                MessageBox.Show( @"Config file invalid or invalid file format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            this.m_ATMPOSDevices.m_mapDevices.Add(oNewDevice.TerminalID, oNewDevice);
                        }
                        else if (child.Name.ToLower() == "brd")
                        {
                            foreach (XmlNode childChild in child.ChildNodes)
                            {
                                if (childChild.Name.ToLower() == "terminal")
                                {
                                    BVMSDeviceTerminal oNewDevice = new BVMSDeviceTerminal();
                                    oNewDevice.Load(childChild);
                                    // The Id is converted to a number and back, so a terminal Id
                                    // of "007" finds the device keyed "7".
                                    this.m_ATMPOSDevices.m_mapDevices[Convert.ToString(Convert.ToInt64(oNewDevice.Id))].BVMSDeviceTerminal = oNewDevice;
                                }
                            }
                        }
                        else if (child.Name.ToLower() == "atmlistener")
                        {
                            ATMPOSListener oNewListener = new ATMPOSListener();
                            oNewListener.Load(child);

                            // this works only because ATM - ATM Listener pairs are likely always stored in this order
                            // as we use iCounter to point to the next ATM device
                            int iCounter2 = 0;
                            foreach( KeyValuePair<string, ATMPOSDevice> pair in this.m_ATMPOSDevices.m_mapDevices )
                            {
                                if (iCounter == iCounter2)
                                {
                                    this.m_ATMPOSDevices.m_mapDevices[pair.Key].ATMPOSListener = oNewListener;
                                    break;
                                }
                                iCounter2++;
                            }

                            // Advances for every listener, even one whose position had no device.
                            iCounter++;
                        }
					}
				}
			}

			// insert all the devices to the tree on GUI
			foreach( KeyValuePair<string, ATMPOSDevice> pair in this.m_ATMPOSDevices.m_mapDevices )
			{
                // Nodes are built from the map after parsing, so their order follows the map's
                // enumeration, not the file.
                this.m_ctlDevicesTree.Nodes[0].Nodes.Add(pair.Value.TerminalID, "ATM/POS Device: " + pair.Value.TerminalID);
			}
			this.UpdateUI();
			// Clears any dirty mark, including the one RemoveAllDevices sets when it empties a
			// non-empty map at the start.
			TheChangesShouldBeSaved( false );

			// get only the "myfile.ext", not the entire path + filename
		    FileAttributes attr = FileAttributes.ReadOnly & File.GetAttributes( strFileName );
			// Masking with ReadOnly leaves either ReadOnly or zero, so only that bit is tested;
			// for example, ReadOnly|Archive gives ReadOnly and the " (Read Only)" suffix.
			String strPostfix   = ( attr == FileAttributes.ReadOnly ? " (Read Only)" : "" );
			this.Text = m_cstrMainFormName + " - " + Path.GetFileName( strFileName ) + strPostfix;

			return true;
		}

		/// <summary>
		/// Expands the root, then refreshes the panel for the selection: the server view for the
		/// root, or the device whose key equals the node's Name. With nothing selected, only the
		/// tree is touched.
		/// </summary>
		private void UpdateUI()
		{
			UpdateUI( m_ctlDevicesTree );

			//update with nodes' selected
			if( m_ctlDevicesTree.SelectedNode != null )
			{
			    if( m_ctlDevicesTree.SelectedNode == m_ctlDevicesTree.Nodes[0] )
                {
                    this.UpdateUI((ATMPOSDevice)null);
                    return;
                }

                foreach( KeyValuePair<string, ATMPOSDevice> pair in this.m_ATMPOSDevices.m_mapDevices )
                {
                    if (m_ctlDevicesTree.SelectedNode.Name == pair.Key)
					{
						//update with nodes' selected
						UpdateUI(pair.Value);
					}
				}
			}
		}


		private void UpdateUI(ATMPOSDevice oDevice)
		{
			//
			// Update the selected device panel
			//
			UpdateDevicePropertyPanel( oDevice );
		}

		private void UpdateUI( TreeView oTree )
		{
			// Update the device tree
			UpdateDevicesTree();
		}
		
		/// <summary>
		/// Expands the root so that newly added device nodes are visible; BeginUpdate and EndUpdate
		/// bracket the change to hold off repainting.
		/// </summary>
		public void UpdateDevicesTree()
		{
			if(m_ctlDevicesTree == null)
				// the current form has never been created
				return;

			m_ctlDevicesTree.BeginUpdate();
			m_ctlDevicesTree.Nodes[0].Expand();
			m_ctlDevicesTree.EndUpdate();
		}

		/// <summary>
		/// Null stands for the root: it enables Add and disables Delete in the Devices menu and
		/// shows the server IP. A device fills the three device labels and reverses the two menu
		/// items.
		/// </summary>
		private void UpdateDevicePropertyPanel(ATMPOSDevice oDevice)
		{
            if (oDevice == null)
            {
                //  It looks like if this function is called with a null, we should 
                //  only be showing the TreeNodes 'IsRoot' items
                addToolStripMenuItem.Enabled = true;
                deleteToolStripMenuItem.Enabled = false;
                m_label_BVMSIPAddress.Text = m_BVMSDevices.IpAddress;

                return;
            }

            addToolStripMenuItem.Enabled = false;
            deleteToolStripMenuItem.Enabled = true;

            m_label_DeviceIpAddress.Text    = oDevice.IPAddress;
            // Reads the port through the listener, so the device's ATMPOSListener must be set.
            m_label_DevicePort.Text         = oDevice.ATMPOSListener.TcpPort;
            m_label_DeviceTerminalID.Text	= oDevice.TerminalID;
		}


		private void m_menuItemSave_Click(object sender, System.EventArgs e)
		{
			// An empty configuration is never written from the menu, though closing with Yes still
			// reaches SaveConfigurationDialog.
			if( m_ATMPOSDevices.m_mapDevices.Count == 0 )
				return;

			// Let's write the file!
			SaveConfigurationDialog();
		}

		/// <summary>
		/// Writes to the current file when it exists and is writable, otherwise asks for a name,
		/// and loops until a write succeeds or the user cancels. It returns Cancel only for a
		/// cancelled dialog, and OK otherwise.
		/// </summary>
		private DialogResult SaveConfigurationDialog()
		{
			DialogResult iResult = DialogResult.OK;

			// here, select the name if the file to save
			// for example, " Untitled" if this is a new file
			String strFileName = m_strOpenedFileName; 

			// test to see if we have Read-Only set
			var attr = FileAttributes.ReadOnly;  
			// A file that no longer exists goes through the save dialog, as a new one does.
			if( !( m_strOpenedFileName.Length == 0 ) && File.Exists( m_strOpenedFileName ) ) // if "new file", skip this
				attr = FileAttributes.ReadOnly & File.GetAttributes( m_strOpenedFileName );
			
			// Because attr starts as ReadOnly, an unnamed or missing file goes straight to the
			// dialog; an opened, writable a.xml gives zero and is written in place on the first
			// pass.
			bool bRet = true;
			do
			{
				//show file dialog if readonly but do not show
				//if it is valid xml config file loaded. this is to prevent overwriting file
				//if cancel was pressed in opening file dialog window
				if( attr == FileAttributes.ReadOnly )
				{
					SaveFileDialog fileDlg = new SaveFileDialog();
					fileDlg.Filter = "Configuration Files|*.xml|All files|*.*";
					fileDlg.CheckPathExists = true;
					fileDlg.OverwritePrompt = true;

					iResult = fileDlg.ShowDialog();
					if( iResult == DialogResult.OK )
						strFileName = fileDlg.FileName;
				}

				// Leaving here skips the write and returns Cancel to the closing or load handler.
				if( iResult == DialogResult.Cancel )
					break;

				if (strFileName.Length != 0)
					bRet = SaveConfiguration( strFileName );
				// A file that could not be written is not tried again: the next pass asks for another.
				attr = FileAttributes.ReadOnly;
			}	
			while( bRet == false );
			return iResult;
		}

		/// <summary>
		/// Builds a fresh document: the declaration, an optional comment, then a Service element
		/// holding the defaults, every atm entry, the Brd node and every listener, in that order.
		/// Atm entries and listeners follow the same map order, which the positional pairing in
		/// LoadConfiguration relies on. It returns false only when access is denied.
		/// </summary>
		private bool SaveConfiguration( string strFileName )
		{
			XmlDocument doc = new XmlDocument();
			// Standard header
			XmlNode docNode = doc.CreateXmlDeclaration( "1.0" , "UTF-8", null );
			doc.AppendChild(docNode);

			// Insert comment from Service-Comments.xml
			String strCommentsPath;
			strCommentsPath = "Service-Comments.xml";
			XmlDocument templateComments = new XmlDocument();
			templateComments.XmlResolver = null;
			try
			{
				// A missing or unreadable comments file is ignored, and the document is written
				// without the comment.
				templateComments.Load( strCommentsPath );
			}
			catch (Exception ) {}
			
			XmlComment comment;
			try
			{
				// Copies the template's first node value as the comment; if that node or its value
				// is absent, the exception is caught and no comment is written.
				comment = doc.CreateComment(templateComments.FirstChild.Value.ToString());
				doc.AppendChild(comment);
			}
			catch (Exception) {}
			
			// Start node of document at <Service> element
			XmlNode rootNode = doc.CreateElement("Service");

			// Insert global parameters <DefaultATM>
			this.m_ATMPOSDevices.Serialize(doc, rootNode);

			// Insert all the atm device parameters
			foreach( KeyValuePair<string, ATMPOSDevice> pair in this.m_ATMPOSDevices.m_mapDevices )
			{
                pair.Value.Serialize(doc, rootNode);
			}

			// Insert the BRD node
			m_BVMSDevices.Serialize( doc, rootNode, this.m_ATMPOSDevices );


			// Insert the atm listener nodes
			foreach( KeyValuePair<string, ATMPOSDevice> pair in this.m_ATMPOSDevices.m_mapDevices )
			{
                // Each device needs a listener here; devices made by AddDeviceDialog always get
                // one.
                pair.Value.ATMPOSListener.Serialize(doc, rootNode);
			}

			// Actually write the tree to the doc
            doc.AppendChild(rootNode);

			// Try to actually save the file
			try
			{
				doc.Save( strFileName );
				// The name and title change only after doc.Save succeeds, so a refused write keeps
				// the previous file name; the rebuilt title also drops any " (Read Only)" suffix.
				m_strOpenedFileName = strFileName;
				this.Text = m_cstrMainFormName + " - " + Path.GetFileName(m_strOpenedFileName);

                try
                {
                    // Runs the batch file from the working directory, hidden and without the
                    // shell, with the service name as its argument; if it fails to start, only a
                    // message is shown and the save still counts.
                    ProcessStartInfo procInfo = new ProcessStartInfo();
                    procInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    procInfo.FileName = "Restart ATMPOS Service.bat";
                    procInfo.Arguments = "AtmPosService";
                    procInfo.UseShellExecute = false;
                    //now start the process using settings just established.
                    Process.Start(procInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error restarting AtmPosService ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
				// The title was just rebuilt without " *", so this mainly disables Save.
				TheChangesShouldBeSaved( false );
			}

			// Catch if this file can't be saved
			catch( UnauthorizedAccessException e)
			{
				MessageBox.Show( e.Message, "Error saving file", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false; 
			}
			return true;
		}

		private void m_menuContextRootItemRemoveAll_Click(object sender, EventArgs e)
		{			
			// We just clear the tree, everything else is independent
			DialogResult iReturn = MessageBox.Show(	"Are you sure you want to remove all devices from current configuration?", 
													"Confirmation required", MessageBoxButtons.YesNo,  MessageBoxIcon.Question);
			// Only Yes clears; RemoveDevice marks the form dirty and moves the selection to the
			// root.
			if( iReturn == DialogResult.Yes )
			{
				RemoveAllDevices();
			}
		}

		private void m_buttonDeleteDevice_Click(object sender, EventArgs e)
		{
			if( m_ctlDevicesTree.SelectedNode == m_ctlDevicesTree.Nodes[0] ) 
			{
				return;
			}
			RemoveSelectedDevice();
		}

        /// <summary>
        /// Removes the first key until the map is empty; looping on Count instead of enumerating
        /// avoids changing the map while iterating over it.
        /// </summary>
        private void RemoveAllDevices()
        {
            if (this.m_ATMPOSDevices == null) return;
            while (m_ATMPOSDevices.m_mapDevices.Count > 0)
            {
                this.RemoveDevice(this.m_ATMPOSDevices.m_mapDevices[this.m_ATMPOSDevices.m_mapDevices.Keys[0]]);
            }
        }

		/// <summary>
		/// Finds the device through the selected node's Name and removes it only after
		/// confirmation.
		/// </summary>
		private void RemoveSelectedDevice()
		{
			// Ensure they want to do this!
            ATMPOSDevice oDevice = this.m_ATMPOSDevices.m_mapDevices[m_ctlDevicesTree.SelectedNode.Name];

			DialogResult iReturn = MessageBox.Show(	"Are you sure you want to remove device " + oDevice.TerminalID + "?", 
													"Confirmation required", MessageBoxButtons.YesNo,  MessageBoxIcon.Question);
			if( iReturn == DialogResult.Yes )
			{
                this.RemoveDevice(oDevice);
			}
		}

        /// <summary>
        /// Detaches the listener and terminal, deletes the map entry and every node named by the
        /// ID, and reselects the root if the selection is now empty. It then refreshes and marks
        /// the form dirty.
        /// </summary>
        private void RemoveDevice(ATMPOSDevice oDevice)
        {
            oDevice.ATMPOSListener = null;
            oDevice.BVMSDeviceTerminal = null;
            this.m_ATMPOSDevices.m_mapDevices.Remove(oDevice.TerminalID);

            // Find searches the whole tree by node Name, which equals the terminal ID.
            TreeNode[] nodes = m_ctlDevicesTree.Nodes.Find(oDevice.TerminalID, true);
            foreach (TreeNode node in nodes)
            {
                node.Remove();
            }
            // Removing the selected node leaves SelectedNode null; selecting the root raises
            // AfterSelect, which shows the server panel.
            if (m_ctlDevicesTree.SelectedNode == null)
                m_ctlDevicesTree.SelectedNode = m_ctlDevicesTree.Nodes[0];

            this.UpdateUI();
            this.TheChangesShouldBeSaved(true);
        }

		/// <summary>
		/// Sets the dirty flag and keeps the title in step: " *" is added once when dirty, and the
		/// last two characters are cut when clean, so "Title - a.xml *" becomes "Title - a.xml".
		/// </summary>
		private void TheChangesShouldBeSaved( bool bStatus )
		{
			m_menuItemSave.Enabled = bStatus;
			if ( bStatus == true && !this.Text.Contains('*') )
			{
				this.Text += " *";
			}
			if( bStatus == false && this.Text.Contains('*') )
				this.Text = this.Text.Substring(0, this.Text.Length - 2);
		}
		/// <summary>
		/// Shared by the menu, the context menu and both Configure buttons. The root opens the
		/// server settings; any other node opens the device dialog, filled from the selected
		/// device.
		/// </summary>
		private void m_menuItemConfigureATMPOSDevice_Click(object sender, EventArgs e)
		{
            // configure default atm settings and atm codepage instead of device property
            if (m_ctlDevicesTree.SelectedNode == m_ctlDevicesTree.Nodes[0]) 
            {
                // Only the server IP address goes into and comes back from this dialog.
                ATMPOSDeviceSettingsForm dialog = new ATMPOSDeviceSettingsForm();
                dialog.BVMSIPAddress = m_BVMSDevices.IpAddress;
                DialogResult iResult = dialog.ShowDialog();

                if (iResult == DialogResult.OK )
                {
                    m_BVMSDevices.IpAddress = dialog.BVMSIPAddress;
                    UpdateUI();
                    TheChangesShouldBeSaved(true);
                }
            }

			// otherwise, they selected a different item on the tree so we assume device properties
			else
			{
				ATMPOSDeviceProperties dialog = new ATMPOSDeviceProperties();		
				ATMPOSDevice oDevice = this.m_ATMPOSDevices.m_mapDevices[m_ctlDevicesTree.SelectedNode.Name];
                dialog.IPAddress = oDevice.IPAddress;
                dialog.ListenerPort = oDevice.ATMPOSListener.TcpPort;
                dialog.TerminalID = oDevice.TerminalID;
				DialogResult iResult = dialog.ShowDialog();

				if (iResult == DialogResult.OK )
				{
                    // A changed terminal ID moves the device to the new key, as AddDevice puts it.
                    // An ID that another device holds is refused, and the device stays as it was.
                    string strOldTerminalID = oDevice.TerminalID;
                    oDevice.TerminalID = dialog.TerminalID;
                    if (strOldTerminalID != oDevice.TerminalID)
                    {
                        // AddDevice runs while the old entry still exists, so the device briefly
                        // sits under both keys until the old one is removed just below.
                        if (!AddDevice(oDevice, true))
                        {
                            oDevice.TerminalID = strOldTerminalID;
                            return;
                        }
                        this.m_ATMPOSDevices.m_mapDevices.Remove(strOldTerminalID);
                        m_ctlDevicesTree.Nodes[0].Nodes.RemoveByKey(strOldTerminalID);
                        // Selecting the renamed node raises AfterSelect, which refreshes the panel
                        // from the new key.
                        m_ctlDevicesTree.SelectedNode = m_ctlDevicesTree.Nodes[0].Nodes[oDevice.TerminalID];
                        // Keeps the terminal record in step with the ID as AddDeviceDialog sets
                        // it; for example, new ID 21 gives Name "POS Input 21".
                        oDevice.BVMSDeviceTerminal.Id = oDevice.TerminalID;
                        oDevice.BVMSDeviceTerminal.Name = "POS Input " + oDevice.TerminalID;
                    }
				    // IP and port are applied only after the ID is accepted; a refused ID returns
				    // earlier and discards them too.
				    oDevice.IPAddress = dialog.IPAddress;
                    oDevice.ATMPOSListener.TcpPort = dialog.ListenerPort;
                    UpdateUI();
					TheChangesShouldBeSaved( true );
				}
			}
		}

		/// <summary>
		/// Places the server group at the device group's position so that the one AfterSelect shows
		/// appears in the same place, then selects the root, which shows the server panel at start.
		/// </summary>
		private void CConfiguratorMainForm_Load(object sender, EventArgs e)
		{
			m_ctlDefaultPropertiesGroup.Top = m_ctlDevicePropertiesGroup.Top;
			m_ctlDevicesTree.SelectedNode = m_ctlDevicesTree.Nodes[0];
			UpdateUI();
		}

		/// <summary>
		/// Builds the guide's path from the application's base directory, not from the working
		/// directory that Service.xml and the batch file are taken from.
		/// </summary>
		private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var folderPath = AppDomain.CurrentDomain.BaseDirectory;
			var fileName = folderPath + @"ATM POS Service User Guide.pdf";
			Process.Start(fileName);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Disposing the component container also disposes the image list and the context menu,
		/// which were created with it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the root node named ATMPOSDevices that every device node hangs under. It starts
		/// Save, Add and Delete disabled and hides both property groups. It wires the Add,
		/// Configure and Delete handlers to the menus, the context menu and the buttons alike.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripMenuItem CMenuItemFile;
            System.Windows.Forms.ToolStripMenuItem CMenuItemHelp;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            System.Windows.Forms.Label label18;
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("BVMS ATM/POS Server");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CConfiguratorMainForm));
            this.m_menuItemLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.m_ctlMainMenu = new System.Windows.Forms.MenuStrip();
            this.devicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ctlStatusBar = new System.Windows.Forms.StatusStrip();
            this.m_ctlStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_ctlProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.m_ctlDevicePropertiesGroup = new System.Windows.Forms.GroupBox();
            this.m_button_ConfigureATMPOSDevice = new System.Windows.Forms.Button();
            this.m_button_DeleteATMPOSDevice = new System.Windows.Forms.Button();
            this.m_label_DevicePort = new System.Windows.Forms.Label();
            this.m_label_DeviceTerminalID = new System.Windows.Forms.Label();
            this.m_label_DeviceIpAddress = new System.Windows.Forms.Label();
            this.m_ctlDevicesTree = new System.Windows.Forms.TreeView();
            this.m_imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.m_menuContextRoot = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuContextRootItemAddDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuContextConfigureDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuContextRootItemRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ctlDefaultPropertiesGroup = new System.Windows.Forms.GroupBox();
            this.m_button_ConfigureServerDevice = new System.Windows.Forms.Button();
            this.m_button_AddATMPOSDevice = new System.Windows.Forms.Button();
            this.m_label_BVMSIPAddress = new System.Windows.Forms.Label();
            this.m_ctlAllDeviceInfoTree = new System.Windows.Forms.TreeView();
            CMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            CMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            label18 = new System.Windows.Forms.Label();
            this.m_ctlMainMenu.SuspendLayout();
            this.m_ctlStatusBar.SuspendLayout();
            this.m_ctlDevicePropertiesGroup.SuspendLayout();
            this.m_menuContextRoot.SuspendLayout();
            this.m_ctlDefaultPropertiesGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // CMenuItemFile
            // 
            CMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemLoad,
            this.m_menuItemSave,
            this.m_menuItemSettings,
            this.m_menuItemExit});
            CMenuItemFile.Name = "CMenuItemFile";
            CMenuItemFile.Size = new System.Drawing.Size(37, 20);
            CMenuItemFile.Text = "File";
            // 
            // m_menuItemLoad
            // 
            this.m_menuItemLoad.Name = "m_menuItemLoad";
            this.m_menuItemLoad.Size = new System.Drawing.Size(177, 22);
            this.m_menuItemLoad.Text = "Load Configuration";
            this.m_menuItemLoad.Click += new System.EventHandler(this.m_menuItemLoad_Click);
            // 
            // m_menuItemSave
            // 
            this.m_menuItemSave.Enabled = false;
            this.m_menuItemSave.Name = "m_menuItemSave";
            this.m_menuItemSave.Size = new System.Drawing.Size(177, 22);
            this.m_menuItemSave.Text = "Save Configuration";
            this.m_menuItemSave.Click += new System.EventHandler(this.m_menuItemSave_Click);
            // 
            // m_menuItemSettings
            // 
            this.m_menuItemSettings.Name = "m_menuItemSettings";
            this.m_menuItemSettings.Size = new System.Drawing.Size(177, 22);
            this.m_menuItemSettings.Text = "Settings...";
            this.m_menuItemSettings.Click += new System.EventHandler(this.m_menuItemSettings_Click);
            // 
            // m_menuItemExit
            // 
            this.m_menuItemExit.Name = "m_menuItemExit";
            this.m_menuItemExit.Size = new System.Drawing.Size(177, 22);
            this.m_menuItemExit.Text = "Exit";
            this.m_menuItemExit.Click += new System.EventHandler(this.m_menuItemExit_Click);
            // 
            // CMenuItemHelp
            // 
            CMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAbout,
            this.userGuideToolStripMenuItem});
            CMenuItemHelp.Name = "CMenuItemHelp";
            CMenuItemHelp.Size = new System.Drawing.Size(44, 20);
            CMenuItemHelp.Text = "Help";
            // 
            // m_menuItemAbout
            // 
            this.m_menuItemAbout.Name = "m_menuItemAbout";
            this.m_menuItemAbout.Size = new System.Drawing.Size(131, 22);
            this.m_menuItemAbout.Text = "About";
            this.m_menuItemAbout.Click += new System.EventHandler(this.m_menuItemAbout_Click);
            // 
            // userGuideToolStripMenuItem
            // 
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            this.userGuideToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.userGuideToolStripMenuItem.Text = "User Guide";
            this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(7, 23);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(151, 13);
            label2.TabIndex = 1;
            label2.Tag = "An address or machine name from which we can expect data. This field is required" +
    ".";
            label2.Text = "ATM/POS Device IP Address:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(7, 65);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(117, 13);
            label3.TabIndex = 2;
            label3.Tag = "Must correspond to a Terminal object Id field as defined within the \'Brd\' object " +
    "-";
            label3.Text = "ATM/POS Terminal ID:";
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(222, 6);
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(7, 44);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(119, 13);
            label18.TabIndex = 0;
            label18.Text = "ATM/POS Device Port:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "BVMS IP Address:";
            // 
            // m_ctlMainMenu
            // 
            this.m_ctlMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            CMenuItemFile,
            this.devicesToolStripMenuItem,
            CMenuItemHelp});
            this.m_ctlMainMenu.Location = new System.Drawing.Point(0, 0);
            this.m_ctlMainMenu.Name = "m_ctlMainMenu";
            this.m_ctlMainMenu.Size = new System.Drawing.Size(739, 24);
            this.m_ctlMainMenu.Stretch = false;
            this.m_ctlMainMenu.TabIndex = 0;
            this.m_ctlMainMenu.Text = "MainMenu";
            // 
            // devicesToolStripMenuItem
            // 
            this.devicesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.configureToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.removeAllDevicesToolStripMenuItem});
            this.devicesToolStripMenuItem.Name = "devicesToolStripMenuItem";
            this.devicesToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.devicesToolStripMenuItem.Tag = "Devices";
            this.devicesToolStripMenuItem.Text = "Devices...";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Enabled = false;
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.addToolStripMenuItem.Text = "Add..";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.m_menuItemAddATMPOSDevice_Click);
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.configureToolStripMenuItem.Text = "Configure...";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.m_menuItemConfigureATMPOSDevice_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.deleteToolStripMenuItem.Text = "Delete...";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.m_buttonDeleteDevice_Click);
            // 
            // removeAllDevicesToolStripMenuItem
            // 
            this.removeAllDevicesToolStripMenuItem.Name = "removeAllDevicesToolStripMenuItem";
            this.removeAllDevicesToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.removeAllDevicesToolStripMenuItem.Text = "Remove All...";
            this.removeAllDevicesToolStripMenuItem.Click += new System.EventHandler(this.m_menuContextRootItemRemoveAll_Click);
            // 
            // m_ctlStatusBar
            // 
            this.m_ctlStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ctlStatusText,
            this.m_ctlProgressBar});
            this.m_ctlStatusBar.Location = new System.Drawing.Point(0, 450);
            this.m_ctlStatusBar.Name = "m_ctlStatusBar";
            this.m_ctlStatusBar.Size = new System.Drawing.Size(739, 22);
            this.m_ctlStatusBar.SizingGrip = false;
            this.m_ctlStatusBar.TabIndex = 5;
            this.m_ctlStatusBar.Text = "statusStrip1";
            // 
            // m_ctlStatusText
            // 
            this.m_ctlStatusText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_ctlStatusText.Name = "m_ctlStatusText";
            this.m_ctlStatusText.Size = new System.Drawing.Size(39, 17);
            this.m_ctlStatusText.Text = "Ready";
            this.m_ctlStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ctlProgressBar
            // 
            this.m_ctlProgressBar.Name = "m_ctlProgressBar";
            this.m_ctlProgressBar.Size = new System.Drawing.Size(100, 16);
            this.m_ctlProgressBar.Visible = false;
            // 
            // m_ctlDevicePropertiesGroup
            // 
            this.m_ctlDevicePropertiesGroup.Controls.Add(this.m_button_ConfigureATMPOSDevice);
            this.m_ctlDevicePropertiesGroup.Controls.Add(this.m_button_DeleteATMPOSDevice);
            this.m_ctlDevicePropertiesGroup.Controls.Add(this.m_label_DevicePort);
            this.m_ctlDevicePropertiesGroup.Controls.Add(label18);
            this.m_ctlDevicePropertiesGroup.Controls.Add(this.m_label_DeviceTerminalID);
            this.m_ctlDevicePropertiesGroup.Controls.Add(this.m_label_DeviceIpAddress);
            this.m_ctlDevicePropertiesGroup.Controls.Add(label3);
            this.m_ctlDevicePropertiesGroup.Controls.Add(label2);
            this.m_ctlDevicePropertiesGroup.Location = new System.Drawing.Point(316, 28);
            this.m_ctlDevicePropertiesGroup.Name = "m_ctlDevicePropertiesGroup";
            this.m_ctlDevicePropertiesGroup.Size = new System.Drawing.Size(416, 89);
            this.m_ctlDevicePropertiesGroup.TabIndex = 2;
            this.m_ctlDevicePropertiesGroup.TabStop = false;
            this.m_ctlDevicePropertiesGroup.Text = "Device Properties";
            this.m_ctlDevicePropertiesGroup.Visible = false;
            // 
            // m_button_ConfigureATMPOSDevice
            // 
            this.m_button_ConfigureATMPOSDevice.Location = new System.Drawing.Point(247, 12);
            this.m_button_ConfigureATMPOSDevice.Name = "m_button_ConfigureATMPOSDevice";
            this.m_button_ConfigureATMPOSDevice.Size = new System.Drawing.Size(163, 22);
            this.m_button_ConfigureATMPOSDevice.TabIndex = 0;
            this.m_button_ConfigureATMPOSDevice.Text = "Configure ATM/POS Device";
            this.m_button_ConfigureATMPOSDevice.UseVisualStyleBackColor = true;
            this.m_button_ConfigureATMPOSDevice.Click += new System.EventHandler(this.m_menuItemConfigureATMPOSDevice_Click);
            // 
            // m_button_DeleteATMPOSDevice
            // 
            this.m_button_DeleteATMPOSDevice.Location = new System.Drawing.Point(247, 37);
            this.m_button_DeleteATMPOSDevice.Name = "m_button_DeleteATMPOSDevice";
            this.m_button_DeleteATMPOSDevice.Size = new System.Drawing.Size(163, 22);
            this.m_button_DeleteATMPOSDevice.TabIndex = 0;
            this.m_button_DeleteATMPOSDevice.Text = "Delete ATM/POS Device";
            this.m_button_DeleteATMPOSDevice.UseVisualStyleBackColor = true;
            this.m_button_DeleteATMPOSDevice.Click += new System.EventHandler(this.m_buttonDeleteDevice_Click);
            // 
            // m_label_DevicePort
            // 
            this.m_label_DevicePort.Location = new System.Drawing.Point(163, 44);
            this.m_label_DevicePort.Name = "m_label_DevicePort";
            this.m_label_DevicePort.Size = new System.Drawing.Size(175, 13);
            this.m_label_DevicePort.TabIndex = 7;
            this.m_label_DevicePort.Text = "<no data>";
            // 
            // m_label_DeviceTerminalID
            // 
            this.m_label_DeviceTerminalID.Location = new System.Drawing.Point(163, 65);
            this.m_label_DeviceTerminalID.Name = "m_label_DeviceTerminalID";
            this.m_label_DeviceTerminalID.Size = new System.Drawing.Size(175, 13);
            this.m_label_DeviceTerminalID.TabIndex = 9;
            this.m_label_DeviceTerminalID.Text = "<no data>";
            // 
            // m_label_DeviceIpAddress
            // 
            this.m_label_DeviceIpAddress.Location = new System.Drawing.Point(163, 23);
            this.m_label_DeviceIpAddress.Name = "m_label_DeviceIpAddress";
            this.m_label_DeviceIpAddress.Size = new System.Drawing.Size(175, 13);
            this.m_label_DeviceIpAddress.TabIndex = 8;
            this.m_label_DeviceIpAddress.Text = "<no data>";
            // 
            // m_ctlDevicesTree
            // 
            this.m_ctlDevicesTree.BackColor = System.Drawing.SystemColors.Window;
            this.m_ctlDevicesTree.ImageIndex = 0;
            this.m_ctlDevicesTree.ImageList = this.m_imageListIcons;
            this.m_ctlDevicesTree.Location = new System.Drawing.Point(5, 31);
            this.m_ctlDevicesTree.Name = "m_ctlDevicesTree";
            treeNode1.Name = "ATMPOSDevices";
            treeNode1.Text = "BVMS ATM/POS Server";
            this.m_ctlDevicesTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.m_ctlDevicesTree.SelectedImageIndex = 0;
            this.m_ctlDevicesTree.Size = new System.Drawing.Size(305, 413);
            this.m_ctlDevicesTree.TabIndex = 1;
            this.m_ctlDevicesTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_ctlDevicesTree_AfterSelect);
            // 
            // m_imageListIcons
            // 
            this.m_imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListIcons.ImageStream")));
            this.m_imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListIcons.Images.SetKeyName(0, "Recorders.bmp");
            this.m_imageListIcons.Images.SetKeyName(1, "Recorder.bmp");
            this.m_imageListIcons.Images.SetKeyName(2, "Camera.bmp");
            this.m_imageListIcons.Images.SetKeyName(3, "UnrecordedCamera.bmp");
            this.m_imageListIcons.Images.SetKeyName(4, "Panel.bmp");
            this.m_imageListIcons.Images.SetKeyName(5, "Relay.bmp");
            this.m_imageListIcons.Images.SetKeyName(6, "Alarm.bmp");
            // 
            // m_menuContextRoot
            // 
            this.m_menuContextRoot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuContextRootItemAddDevice,
            this.m_menuContextConfigureDevice,
            this.m_menuContextRootItemRemoveAll});
            this.m_menuContextRoot.Name = "m_menuContextRoot";
            this.m_menuContextRoot.Size = new System.Drawing.Size(178, 70);
            // 
            // m_menuContextRootItemAddDevice
            // 
            this.m_menuContextRootItemAddDevice.Name = "m_menuContextRootItemAddDevice";
            this.m_menuContextRootItemAddDevice.Size = new System.Drawing.Size(177, 22);
            this.m_menuContextRootItemAddDevice.Text = "Add Device...";
            this.m_menuContextRootItemAddDevice.Click += new System.EventHandler(this.m_menuItemAddATMPOSDevice_Click);
            // 
            // m_menuContextConfigureDevice
            // 
            this.m_menuContextConfigureDevice.Name = "m_menuContextConfigureDevice";
            this.m_menuContextConfigureDevice.Size = new System.Drawing.Size(177, 22);
            this.m_menuContextConfigureDevice.Text = "Configure Device...";
            this.m_menuContextConfigureDevice.Click += new System.EventHandler(this.m_menuItemConfigureATMPOSDevice_Click);
            // 
            // m_menuContextRootItemRemoveAll
            // 
            this.m_menuContextRootItemRemoveAll.Name = "m_menuContextRootItemRemoveAll";
            this.m_menuContextRootItemRemoveAll.Size = new System.Drawing.Size(177, 22);
            this.m_menuContextRootItemRemoveAll.Text = "Remove All Devices";
            this.m_menuContextRootItemRemoveAll.Click += new System.EventHandler(this.m_menuContextRootItemRemoveAll_Click);
            // 
            // m_ctlDefaultPropertiesGroup
            // 
            this.m_ctlDefaultPropertiesGroup.Controls.Add(this.m_button_ConfigureServerDevice);
            this.m_ctlDefaultPropertiesGroup.Controls.Add(this.m_button_AddATMPOSDevice);
            this.m_ctlDefaultPropertiesGroup.Controls.Add(this.m_label_BVMSIPAddress);
            this.m_ctlDefaultPropertiesGroup.Controls.Add(this.label1);
            this.m_ctlDefaultPropertiesGroup.Location = new System.Drawing.Point(316, 123);
            this.m_ctlDefaultPropertiesGroup.Name = "m_ctlDefaultPropertiesGroup";
            this.m_ctlDefaultPropertiesGroup.Size = new System.Drawing.Size(416, 89);
            this.m_ctlDefaultPropertiesGroup.TabIndex = 3;
            this.m_ctlDefaultPropertiesGroup.TabStop = false;
            this.m_ctlDefaultPropertiesGroup.Text = "Server Properties";
            this.m_ctlDefaultPropertiesGroup.Visible = false;
            // 
            // m_button_ConfigureServerDevice
            // 
            this.m_button_ConfigureServerDevice.Location = new System.Drawing.Point(280, 12);
            this.m_button_ConfigureServerDevice.Name = "m_button_ConfigureServerDevice";
            this.m_button_ConfigureServerDevice.Size = new System.Drawing.Size(130, 22);
            this.m_button_ConfigureServerDevice.TabIndex = 0;
            this.m_button_ConfigureServerDevice.Text = "Configure Server";
            this.m_button_ConfigureServerDevice.UseVisualStyleBackColor = true;
            this.m_button_ConfigureServerDevice.Click += new System.EventHandler(this.m_menuItemConfigureATMPOSDevice_Click);
            // 
            // m_button_AddATMPOSDevice
            // 
            this.m_button_AddATMPOSDevice.Location = new System.Drawing.Point(280, 49);
            this.m_button_AddATMPOSDevice.Name = "m_button_AddATMPOSDevice";
            this.m_button_AddATMPOSDevice.Size = new System.Drawing.Size(130, 22);
            this.m_button_AddATMPOSDevice.TabIndex = 0;
            this.m_button_AddATMPOSDevice.Text = "Add ATM/POS Device";
            this.m_button_AddATMPOSDevice.UseVisualStyleBackColor = true;
            this.m_button_AddATMPOSDevice.Click += new System.EventHandler(this.m_menuItemAddATMPOSDevice_Click);
            // 
            // m_label_BVMSIPAddress
            // 
            this.m_label_BVMSIPAddress.Location = new System.Drawing.Point(163, 21);
            this.m_label_BVMSIPAddress.Name = "m_label_BVMSIPAddress";
            this.m_label_BVMSIPAddress.Size = new System.Drawing.Size(178, 13);
            this.m_label_BVMSIPAddress.TabIndex = 21;
            this.m_label_BVMSIPAddress.Text = "<no data>";
            // 
            // m_ctlAllDeviceInfoTree
            // 
            this.m_ctlAllDeviceInfoTree.BackColor = System.Drawing.SystemColors.Menu;
            this.m_ctlAllDeviceInfoTree.Enabled = false;
            this.m_ctlAllDeviceInfoTree.Location = new System.Drawing.Point(316, 218);
            this.m_ctlAllDeviceInfoTree.Name = "m_ctlAllDeviceInfoTree";
            this.m_ctlAllDeviceInfoTree.Size = new System.Drawing.Size(416, 226);
            this.m_ctlAllDeviceInfoTree.TabIndex = 4;
            this.m_ctlAllDeviceInfoTree.Visible = false;
            // 
            // CConfiguratorMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 472);
            this.Controls.Add(this.m_ctlDefaultPropertiesGroup);
            this.Controls.Add(this.m_ctlDevicesTree);
            this.Controls.Add(this.m_ctlDevicePropertiesGroup);
            this.Controls.Add(this.m_ctlStatusBar);
            this.Controls.Add(this.m_ctlMainMenu);
            this.Controls.Add(this.m_ctlAllDeviceInfoTree);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.m_ctlMainMenu;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "CConfiguratorMainForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CConfiguratorMainForm_FormClosing);
            this.Load += new System.EventHandler(this.CConfiguratorMainForm_Load);
            this.m_ctlMainMenu.ResumeLayout(false);
            this.m_ctlMainMenu.PerformLayout();
            this.m_ctlStatusBar.ResumeLayout(false);
            this.m_ctlStatusBar.PerformLayout();
            this.m_ctlDevicePropertiesGroup.ResumeLayout(false);
            this.m_ctlDevicePropertiesGroup.PerformLayout();
            this.m_menuContextRoot.ResumeLayout(false);
            this.m_ctlDefaultPropertiesGroup.ResumeLayout(false);
            this.m_ctlDefaultPropertiesGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
