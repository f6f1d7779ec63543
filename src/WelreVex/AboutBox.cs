/*
 * About dialog whose title and two labels are filled after InitializeComponent from the
 * application's product name and version. OK carries no DialogResult, so its click handler closes
 * the form. A form shown modeless is disposed by Close.
 */
using System;
using System.Windows.Forms;

namespace WelreVex
{
    /// <summary>
    /// Shows the program's name and version. It is shown modeless, so OK closes it.
    /// </summary>
    public class AboutBox : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label m_label_ProductName;
        private System.Windows.Forms.Label m_label_Version;
        private System.Windows.Forms.Button m_button_OK;

        public AboutBox()
        {
            InitializeComponent();
            this.Text = "About " + Application.ProductName;
            m_label_ProductName.Text = Application.ProductName;
            m_label_Version.Text = "Version " + Application.ProductVersion;
        }

        private void m_button_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.m_label_ProductName = new System.Windows.Forms.Label();
            this.m_label_Version = new System.Windows.Forms.Label();
            this.m_button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_label_ProductName
            // 
            this.m_label_ProductName.AutoSize = true;
            this.m_label_ProductName.Location = new System.Drawing.Point(12, 15);
            this.m_label_ProductName.Name = "m_label_ProductName";
            this.m_label_ProductName.TabIndex = 0;
            // 
            // m_label_Version
            // 
            this.m_label_Version.AutoSize = true;
            this.m_label_Version.Location = new System.Drawing.Point(12, 38);
            this.m_label_Version.Name = "m_label_Version";
            this.m_label_Version.TabIndex = 1;
            // 
            // m_button_OK
            // 
            this.m_button_OK.Location = new System.Drawing.Point(165, 70);
            this.m_button_OK.Name = "m_button_OK";
            this.m_button_OK.Size = new System.Drawing.Size(75, 23);
            this.m_button_OK.TabIndex = 2;
            this.m_button_OK.Text = "OK";
            this.m_button_OK.UseVisualStyleBackColor = true;
            this.m_button_OK.Click += new System.EventHandler(this.m_button_OK_Click);
            // 
            // AboutBox
            // 
            this.AcceptButton = this.m_button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 105);
            this.Controls.Add(this.m_label_ProductName);
            this.Controls.Add(this.m_label_Version);
            this.Controls.Add(this.m_button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
