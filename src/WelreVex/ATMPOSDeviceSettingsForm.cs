/*
 * Dialog with one text box for the server IP address, read and written through BVMSIPAddress. Both
 * buttons carry their own DialogResult, so OK closes the form without any check and accepts any
 * text, even empty.
 */
using System.Windows.Forms;

namespace WelreVex
{
    /// <summary>
    /// Edits the BVMS server's IP address, the Brd element's IpAddress.
    /// </summary>
    public class ATMPOSDeviceSettingsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label m_label_BVMSIPAddress;
        private System.Windows.Forms.TextBox m_textBox_BVMSIPAddress;
        private System.Windows.Forms.Button m_button_OK;
        private System.Windows.Forms.Button m_button_Cancel;

        public ATMPOSDeviceSettingsForm()
        {
            InitializeComponent();
        }

        public string BVMSIPAddress
        {
            get { return m_textBox_BVMSIPAddress.Text; }
            set { m_textBox_BVMSIPAddress.Text = value; }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.m_label_BVMSIPAddress = new System.Windows.Forms.Label();
            this.m_textBox_BVMSIPAddress = new System.Windows.Forms.TextBox();
            this.m_button_OK = new System.Windows.Forms.Button();
            this.m_button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_label_BVMSIPAddress
            // 
            this.m_label_BVMSIPAddress.AutoSize = true;
            this.m_label_BVMSIPAddress.Location = new System.Drawing.Point(12, 15);
            this.m_label_BVMSIPAddress.Name = "m_label_BVMSIPAddress";
            this.m_label_BVMSIPAddress.TabIndex = 0;
            this.m_label_BVMSIPAddress.Text = "BVMS IP Address:";
            // 
            // m_textBox_BVMSIPAddress
            // 
            this.m_textBox_BVMSIPAddress.Location = new System.Drawing.Point(120, 12);
            this.m_textBox_BVMSIPAddress.Name = "m_textBox_BVMSIPAddress";
            this.m_textBox_BVMSIPAddress.Size = new System.Drawing.Size(150, 20);
            this.m_textBox_BVMSIPAddress.TabIndex = 1;
            // 
            // m_button_OK
            // 
            this.m_button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_button_OK.Location = new System.Drawing.Point(114, 48);
            this.m_button_OK.Name = "m_button_OK";
            this.m_button_OK.Size = new System.Drawing.Size(75, 23);
            this.m_button_OK.TabIndex = 2;
            this.m_button_OK.Text = "OK";
            this.m_button_OK.UseVisualStyleBackColor = true;
            // 
            // m_button_Cancel
            // 
            this.m_button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_button_Cancel.Location = new System.Drawing.Point(195, 48);
            this.m_button_Cancel.Name = "m_button_Cancel";
            this.m_button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_button_Cancel.TabIndex = 3;
            this.m_button_Cancel.Text = "Cancel";
            this.m_button_Cancel.UseVisualStyleBackColor = true;
            // 
            // ATMPOSDeviceSettingsForm
            // 
            this.AcceptButton = this.m_button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_button_Cancel;
            this.ClientSize = new System.Drawing.Size(282, 83);
            this.Controls.Add(this.m_label_BVMSIPAddress);
            this.Controls.Add(this.m_textBox_BVMSIPAddress);
            this.Controls.Add(this.m_button_OK);
            this.Controls.Add(this.m_button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ATMPOSDeviceSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Server Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
