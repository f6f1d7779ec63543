/*
 * Dialog for one device's IP address, listener port and terminal ID, exposed as raw text through
 * three properties that read and write the text boxes directly. OK has no DialogResult of its own,
 * so the form stays open while its click handler refuses input. Cancel and Escape close it with
 * DialogResult.Cancel. The listener port is never checked.
 */
using System;
using System.Windows.Forms;

namespace WelreVex
{
    /// <summary>
    /// Edits one device: IP address, listener port and terminal ID. OK is refused while the IP
    /// address is empty or the terminal ID is not a whole number written as LoadConfiguration reads
    /// it back (Convert.ToInt64, then Convert.ToString), so "abc" and "007" are refused.
    /// </summary>
    public class ATMPOSDeviceProperties : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label m_label_IPAddress;
        private System.Windows.Forms.Label m_label_ListenerPort;
        private System.Windows.Forms.Label m_label_TerminalID;
        private System.Windows.Forms.TextBox m_textBox_IPAddress;
        private System.Windows.Forms.TextBox m_textBox_ListenerPort;
        private System.Windows.Forms.TextBox m_textBox_TerminalID;
        private System.Windows.Forms.Button m_button_OK;
        private System.Windows.Forms.Button m_button_Cancel;

        public ATMPOSDeviceProperties()
        {
            InitializeComponent();
        }

        public string IPAddress
        {
            get { return m_textBox_IPAddress.Text; }
            set { m_textBox_IPAddress.Text = value; }
        }

        public string ListenerPort
        {
            get { return m_textBox_ListenerPort.Text; }
            set { m_textBox_ListenerPort.Text = value; }
        }

        public string TerminalID
        {
            get { return m_textBox_TerminalID.Text; }
            set { m_textBox_TerminalID.Text = value; }
        }

        /// <summary>
        /// A refusal shows an error and leaves DialogResult unset, which keeps the dialog open. The
        /// ID must survive a round trip through Int64: "12" passes, but "007" parses to 7 and
        /// writes back as "7", so it is refused. "+5", " 5" and "abc" are refused the same way,
        /// while "-3" passes.
        /// </summary>
        private void m_button_OK_Click(object sender, EventArgs e)
        {
            long lTerminalID;
            if (IPAddress.Length == 0)
                MessageBox.Show("The IP address is required.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!Int64.TryParse(TerminalID, out lTerminalID) || Convert.ToString(lTerminalID) != TerminalID)
                MessageBox.Show("The terminal ID must be a whole number such as 12.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.m_label_IPAddress = new System.Windows.Forms.Label();
            this.m_label_ListenerPort = new System.Windows.Forms.Label();
            this.m_label_TerminalID = new System.Windows.Forms.Label();
            this.m_textBox_IPAddress = new System.Windows.Forms.TextBox();
            this.m_textBox_ListenerPort = new System.Windows.Forms.TextBox();
            this.m_textBox_TerminalID = new System.Windows.Forms.TextBox();
            this.m_button_OK = new System.Windows.Forms.Button();
            this.m_button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_label_IPAddress
            // 
            this.m_label_IPAddress.AutoSize = true;
            this.m_label_IPAddress.Location = new System.Drawing.Point(12, 15);
            this.m_label_IPAddress.Name = "m_label_IPAddress";
            this.m_label_IPAddress.TabIndex = 0;
            this.m_label_IPAddress.Text = "ATM/POS Device IP Address:";
            // 
            // m_textBox_IPAddress
            // 
            this.m_textBox_IPAddress.Location = new System.Drawing.Point(170, 12);
            this.m_textBox_IPAddress.Name = "m_textBox_IPAddress";
            this.m_textBox_IPAddress.Size = new System.Drawing.Size(150, 20);
            this.m_textBox_IPAddress.TabIndex = 1;
            // 
            // m_label_ListenerPort
            // 
            this.m_label_ListenerPort.AutoSize = true;
            this.m_label_ListenerPort.Location = new System.Drawing.Point(12, 41);
            this.m_label_ListenerPort.Name = "m_label_ListenerPort";
            this.m_label_ListenerPort.TabIndex = 2;
            this.m_label_ListenerPort.Text = "ATM/POS Device Port:";
            // 
            // m_textBox_ListenerPort
            // 
            this.m_textBox_ListenerPort.Location = new System.Drawing.Point(170, 38);
            this.m_textBox_ListenerPort.Name = "m_textBox_ListenerPort";
            this.m_textBox_ListenerPort.Size = new System.Drawing.Size(150, 20);
            this.m_textBox_ListenerPort.TabIndex = 3;
            // 
            // m_label_TerminalID
            // 
            this.m_label_TerminalID.AutoSize = true;
            this.m_label_TerminalID.Location = new System.Drawing.Point(12, 67);
            this.m_label_TerminalID.Name = "m_label_TerminalID";
            this.m_label_TerminalID.TabIndex = 4;
            this.m_label_TerminalID.Text = "ATM/POS Terminal ID:";
            // 
            // m_textBox_TerminalID
            // 
            this.m_textBox_TerminalID.Location = new System.Drawing.Point(170, 64);
            this.m_textBox_TerminalID.Name = "m_textBox_TerminalID";
            this.m_textBox_TerminalID.Size = new System.Drawing.Size(150, 20);
            this.m_textBox_TerminalID.TabIndex = 5;
            // 
            // m_button_OK
            // 
            this.m_button_OK.Location = new System.Drawing.Point(164, 100);
            this.m_button_OK.Name = "m_button_OK";
            this.m_button_OK.Size = new System.Drawing.Size(75, 23);
            this.m_button_OK.TabIndex = 6;
            this.m_button_OK.Text = "OK";
            this.m_button_OK.UseVisualStyleBackColor = true;
            this.m_button_OK.Click += new System.EventHandler(this.m_button_OK_Click);
            // 
            // m_button_Cancel
            // 
            this.m_button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_button_Cancel.Location = new System.Drawing.Point(245, 100);
            this.m_button_Cancel.Name = "m_button_Cancel";
            this.m_button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_button_Cancel.TabIndex = 7;
            this.m_button_Cancel.Text = "Cancel";
            this.m_button_Cancel.UseVisualStyleBackColor = true;
            // 
            // ATMPOSDeviceProperties
            // 
            this.AcceptButton = this.m_button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_button_Cancel;
            this.ClientSize = new System.Drawing.Size(332, 135);
            this.Controls.Add(this.m_label_IPAddress);
            this.Controls.Add(this.m_textBox_IPAddress);
            this.Controls.Add(this.m_label_ListenerPort);
            this.Controls.Add(this.m_textBox_ListenerPort);
            this.Controls.Add(this.m_label_TerminalID);
            this.Controls.Add(this.m_textBox_TerminalID);
            this.Controls.Add(this.m_button_OK);
            this.Controls.Add(this.m_button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ATMPOSDeviceProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ATM/POS Device Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
