/*
 * Shows the devices of one ESI file so the user can pick which to import.
 * ImportESIFilter.SelectDevices creates the dialog, shows it and reads SelectedDevices only when
 * ShowDialog returns true. The OK handler fills that array from the list selection and then closes
 * the dialog.
 */
using ECATCfg;
using System.Collections.Generic;
using System.Windows;

namespace ECATCfgGUI
{
    internal partial class ImportESIFilterDlg : Window
    {
        private ESIFile.EtherCATInfoDescriptionsDevice[] m_selectedDevices;

        public ImportESIFilterDlg(ESIFile.EtherCATInfo esiInfo)
        {
            InitializeComponent();
            // The vendor line shows the English name (language 1033) and the vendor id as
            // upper-case hex, for example "Name  (0x2)".
            txtVendor.Text = esiInfo.Vendor.Name.GetLang("1033")
                + "  (0x" + ECATCfg.Utils.FromHexDec(esiInfo.Vendor.Id).ToString("X") + ")";
            var listItems = new List<ImportESIItem>(esiInfo.Descriptions.Devices.Length);
            foreach (var device in esiInfo.Descriptions.Devices)
                listItems.Add(new ImportESIItem(device));
            lstDevices.ItemsSource = listItems;
            // A file with a single device starts with that device selected, so the user only has
            // to press OK.
            if (listItems.Count == 1)
                lstDevices.SelectedItems.Add(listItems[0]);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // An empty selection shows a message and leaves the dialog open; DialogResult stays
            // unset, so nothing is returned yet.
            if (lstDevices.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select which devices to import",
                    null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The array follows the order of SelectedItems, which is the order in which items were
            // selected, not the order of the list.
            m_selectedDevices = new ESIFile.EtherCATInfoDescriptionsDevice[lstDevices.SelectedItems.Count];
            int i = 0;
            foreach (var item in lstDevices.SelectedItems)
                m_selectedDevices[i++] = ((ImportESIItem)item).Device;
            DialogResult = true;
        }

        /// <summary>
        /// Stays null until OK succeeds, so callers must read it only after ShowDialog returned
        /// true.
        /// </summary>
        public ESIFile.EtherCATInfoDescriptionsDevice[] SelectedDevices
        {
            get { return m_selectedDevices; }
        }

        private void butSelectAll_Click(object sender, RoutedEventArgs e)
        {
            lstDevices.SelectAll();
        }

        private void butSelectNone_Click(object sender, RoutedEventArgs e)
        {
            lstDevices.SelectedItems.Clear();
        }
    }
}
