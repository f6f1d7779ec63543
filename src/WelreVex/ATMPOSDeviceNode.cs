/*
 * Shows one keyed ATMPOSDevice entry as a tree node labelled with its TerminalID and keeps the
 * key/device pair for later retrieval.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelreVex
{
    internal class ATMPOSDeviceNode : TreeNode
    {
        private KeyValuePair<string, ATMPOSDevice> m_oDevice;

        public ATMPOSDeviceNode(KeyValuePair<string,ATMPOSDevice> dpDeviceInfo)
        {
            m_oDevice = dpDeviceInfo;
            this.SelectedImageIndex = this.ImageIndex;
            this.Text = m_oDevice.Value.TerminalID;
        }

        /// <summary>
        /// Replacing the pair here does not relabel the node; Text keeps the earlier TerminalID.
        /// </summary>
        public KeyValuePair<string, ATMPOSDevice> DeviceInfo
        {
            get { return m_oDevice; }
            set { m_oDevice = value; }
        }
    }
}
