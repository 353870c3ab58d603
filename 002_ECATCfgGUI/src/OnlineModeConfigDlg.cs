/*
 * Runs a dialog where the user picks how an ECATMaster connects online: through a local network
 * adapter, through a gateway IP and port, or to a remote address with a port and timeout. The
 * constructor fills the adapter list from the master. It prefills the fields first from
 * ExternalCommString, then from the current OnlineMode and OnlineCommConf, and hides the modes the
 * caller's flags leave out. On OK, Validate checks the chosen mode's fields, and then the mode and
 * a matching OnlineCommConf string are written back to the master. The result of loading the
 * adapters is kept so that a later Local choice can report a missing WinPcap library.
 */
namespace ECATCfgGUI
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Microsoft.Win32;

    using ECATCfg;
    using System.Net.NetworkInformation;


    internal partial class OnlineModeConfigDlg : Window
    {
		/// <summary>
		/// These bit flags name the modes that stay usable. All is -1, which sets every bit, so
		/// each mask test in the constructor passes.
		/// </summary>
		[Flags]
        public enum OnlineModeEnableFlags 
        { 
			None    = 0,
			Local   = 1,
			Gateway = 2,
			Remote  = 4,
			All     = -1
        };
		
		
        private readonly ECATMaster m_master;
        /// <summary>
        /// Holds the result of the adapter query made in the constructor. It is either Ok or the
        /// code carried by an ECATException, and CheckNetworkAdaptersLoaded reads it later.
        /// </summary>
        private readonly ECATOnlineResult m_GetNetworkAdapters_result;

        public OnlineModeConfigDlg(ECATMaster master, OnlineModeEnableFlags onlineModeEnableFlags)
        {
            m_master = master;
            
            InitializeComponent();

            uint timeout;
            string ipaddr;
            ushort port;
            // Fills both the gateway and remote fields from the external comm string so either
            // mode starts with an address. The per-mode block below overwrites these with the
            // saved OnlineCommConf.
            if (string.IsNullOrEmpty(master.ExternalCommString) == false && Utils.ParseGDBCommString(master.ExternalCommString, out timeout, out ipaddr, out port))
            {
                txtGatewayIP.Text = ipaddr;
                txtRemoteIP.Text = ipaddr;
                txtRemotePort.Text = port.ToString();
                txtRemoteTimeout.Text = timeout.ToString();
            }
            
            //arrange Network Adapters data
            NetworkInterface[] allNetIFs = NetworkInterface.GetAllNetworkInterfaces();
            string[] GetNetworkAdapters_result = null;
            try {
                GetNetworkAdapters_result = master.GetNetworkAdapters();
                if (GetNetworkAdapters_result != null)
                {
                    for (int i = 0; i < GetNetworkAdapters_result.Length; ++i)
                    {
                        // Each entry holds the interface GUID and a name, separated by a tab. The
                        // entry is rewritten in place as index=name, using the Windows name and
                        // description when the GUID matches a real interface, so the third adapter
                        // becomes "2=Ethernet (description)".
                        string[] adapterData = GetNetworkAdapters_result[i].Split('\t');
                        string ifGUID = adapterData[0];
                        string ifName = adapterData[1];
                        NetworkInterface netIF = master.GetRealNetworkInterface(ifGUID, allNetIFs);
                        string netName;
                        if (netIF != null)
                            netName = netIF.Name + " (" + netIF.Description + ")";
                        else
                            netName = ifName;
                        GetNetworkAdapters_result[i] = i.ToString() + "=" + netName;
                    }

                    cmbNetworkAdapters.ItemsSource = GetNetworkAdapters_result;
                }

                m_GetNetworkAdapters_result = ECATOnlineResult.Ok;
            }
            catch (ECATException ex) {
                // If the query fails, the combo box stays empty and the error code is recorded
                // here instead of being thrown on.
                m_GetNetworkAdapters_result = (ECATOnlineResult)ex.Code;
            }

            //update controls according to current mode
            switch (master.OnlineMode)
            {
                case ECATOnlineMode.ecatOnlineLocal:
                    radLocal.IsChecked = true;
                    int cfg;
                    // For Local, OnlineCommConf holds the adapter's list index as text, so "1"
                    // selects the second entry. A value that is not numeric or is out of range
                    // leaves nothing selected. The load check here can show the WinPcap error box
                    // while the dialog is still being built.
                    if (CheckNetworkAdaptersLoaded() &&  string.IsNullOrEmpty(master.OnlineCommConf) == false)
                    {
                        if (int.TryParse(master.OnlineCommConf, out cfg))
                        {
                            if (GetNetworkAdapters_result != null && cfg >= 0 && cfg < GetNetworkAdapters_result.Length)
                                cmbNetworkAdapters.SelectedIndex = cfg;
                        }
                    }
                    break;

                case ECATOnlineMode.ecatOnlineGateway:
                    radGateway.IsChecked = true;
                    if (string.IsNullOrEmpty(master.OnlineCommConf) ==false)
                    {
                        string[] ipPort = master.OnlineCommConf.Split(':');
                        if (ipPort != null && ipPort.Length == 2)
                        {
                            txtGatewayIP.Text = ipPort[0];
                            txtGatewayPort.Text = ipPort[1];
                        }
                    }
                    break;

                case ECATOnlineMode.ecatOnlineRemote:
                    radRemote.IsChecked = true;
                    if (string.IsNullOrEmpty(master.OnlineCommConf) == false && Utils.ParseGDBCommString(master.OnlineCommConf, out timeout, out ipaddr, out port))
                    {
                        txtRemoteIP.Text = ipaddr;
                        txtRemotePort.Text = port.ToString();
                        txtRemoteTimeout.Text = timeout.ToString();
                    }
                    break;
            }


            //disable disabled onlineModeEnableFlags
            if ((onlineModeEnableFlags & OnlineModeEnableFlags.Local) == 0)
            {
                radLocal.IsEnabled = false;
                grpLocal.Visibility = Visibility.Collapsed;
                // Shrinks the window by the space the collapsed group took, so no blank area is
                // left.
                this.Height -= 115;
            }
            if ((onlineModeEnableFlags & OnlineModeEnableFlags.Gateway) == 0)
            {
                radGateway.IsEnabled = false;
                grpGateway.Visibility = Visibility.Collapsed;
                this.Height -= 125;
            }
            if ((onlineModeEnableFlags & OnlineModeEnableFlags.Remote) == 0)
            {
                radRemote.IsEnabled = false;
                grpRemote.Visibility = Visibility.Collapsed;
                this.Height -= 135;
            }
        }

        /// <summary>
        /// Checks only the mode whose radio button is checked. That radio must be enabled and its
        /// fields must not be empty. For Remote, the timeout must parse as a uint and the port as a
        /// ushort, so a port of 70000 fails. If no radio is checked, the method returns true.
        /// </summary>
        private bool Validate()
        {
            if (radLocal.IsChecked.Value == true)
            {
                if (radLocal.IsEnabled == false)
                    return false;

                if (cmbNetworkAdapters.SelectedIndex < 0)
                    return false;
            }
            else if (radGateway.IsChecked.Value == true)
            {
                if (radGateway.IsEnabled == false)
                    return false;

                if (txtGatewayIP.Text == "" || txtGatewayPort.Text == "")
                    return false;
            }
            else if (radRemote.IsChecked.Value == true)
            {
                if (radRemote.IsEnabled == false)
                    return false;

                if (txtRemoteTimeout.Text == "" || txtRemoteIP.Text == "" || txtRemotePort.Text == "")
                    return false;

                uint timeout;
                ushort port;
                if (!uint.TryParse(txtRemoteTimeout.Text, out timeout) || !ushort.TryParse(txtRemotePort.Text, out port))
                    return false;
            }

            return true;
        }

        private void butOK_Click(object sender, RoutedEventArgs e)
        {
            if(Validate() == false)
            {
                MessageBox.Show("Invalid connection settings", null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The branches below repeat Validate's checks, so the master is written only after
            // validation passes. The Parse calls for Remote rely on Validate's TryParse having
            // already succeeded.
            if (radLocal.IsChecked.Value == true)
            {
                if (cmbNetworkAdapters.SelectedIndex < 0)
                    return;

                m_master.OnlineMode = ECATOnlineMode.ecatOnlineLocal;
                m_master.OnlineCommConf = cmbNetworkAdapters.SelectedIndex.ToString();
            }
            else if (radGateway.IsChecked.Value == true)
            {
                if (txtGatewayIP.Text == "" || txtGatewayPort.Text == "")
                    return;

                m_master.OnlineMode = ECATOnlineMode.ecatOnlineGateway;
                m_master.OnlineCommConf = txtGatewayIP.Text + ":" + txtGatewayPort.Text;
            }
            else if (radRemote.IsChecked.Value == true)
            {
                if (txtRemoteTimeout.Text == "" || txtRemoteIP.Text == "" || txtRemotePort.Text == "")
                    return;

                m_master.OnlineMode = ECATOnlineMode.ecatOnlineRemote;
                m_master.OnlineCommConf = Utils.BuildGDBCommString(UInt32.Parse(txtRemoteTimeout.Text), txtRemoteIP.Text, UInt16.Parse(txtRemotePort.Text));
            }

            // Setting DialogResult closes the dialog and reports success. If validation fails, the
            // dialog stays open and the master is not changed.
            DialogResult = true;
        }

        private void radLocal_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event as handled stops the click from checking the Local radio when
            // WinPcap could not be loaded.
            if (CheckNetworkAdaptersLoaded() == false)
                e.Handled = true;
        }
        private bool CheckNetworkAdaptersLoaded()
        {
            // Only the WinPcap load failure blocks Local; any other recorded code returns true.
            if (m_GetNetworkAdapters_result == ECATOnlineResult.WinPcapLoadErr)
            {
                MessageBox.Show("Error loading WinPcap library (wpcap.dll)\n\n" +
                                "Please install WinPcap package to use 'Local' master", 
                                null, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }
    }
}
