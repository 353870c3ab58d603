/*
 * Lets the user read and change a slave's EEPROM one word at a time, and copy the whole EEPROM to
 * or from a file. The register combo is filled from a resource map keyed by word address, and
 * picking an entry presets the size combo from the map's length. Single reads and writes get their
 * address from ParseIndex, which accepts both "hex=name" combo entries and typed hex addresses.
 * Bulk transfers first size the EEPROM through ReadEEPROMSize. They then run a read or write loop
 * inside a ProgressDlg that reports progress in words and checks for cancellation after each
 * access.
 */
using ECATCfg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace ECATCfgGUI {
    /// <summary>
    /// Interaction logic for OnlineEEPROMDlg.xaml
    /// </summary>
    partial class OnlineEEPROMDlg : Window {

        /// <summary>
        /// Splits the hex address from the register name in combo entries; ParseIndex cuts the text
        /// at this character.
        /// </summary>
        private const char INDEX_NAME_SEP = '=';

        private ECATSlave m_slave;
        /// <summary>
        /// Register descriptions keyed by EEPROM word address, used both to fill the combo and to
        /// look up sizes when an entry is selected.
        /// </summary>
        private Dictionary<ushort, ESCItemInfo> m_EEPROMItemInfoMap;

        public OnlineEEPROMDlg(ECATSlave slave) {
            InitializeComponent();
            m_slave = slave;
            m_EEPROMItemInfoMap = ESCItemInfo.LoadESCItemInfoMap(Properties.Resources.EEPROM_registers);

            // add all to combobox
            foreach (KeyValuePair<ushort, ESCItemInfo> pair in m_EEPROMItemInfoMap) {
                // Entries look like "1A=Name": the key in uppercase hex without prefix, so
                // ParseIndex can read it back.
                cmbIndex.Items.Add(pair.Key.ToString("X") + INDEX_NAME_SEP + pair.Value.Name);
            }
            cmbSize.DisplayMemberPath = "Key";
            cmbSize.SelectedValuePath = "Value";
            // Size values count 16-bit words: 1 is a single word and 2 is a 32-bit pair. The read
            // and write handlers and cmbIndex_SelectionChanged compare against these values.
            cmbSize.Items.Add(new KeyValuePair<string, ushort>("16 bits", 1));
            cmbSize.Items.Add(new KeyValuePair<string, ushort>("32 bits", 2));
            cmbSize.SelectedValue = 1;
        }

        // -------------------- UI handlers

        private void butRead_Click(object sender, RoutedEventArgs e) {
            ushort idx;
            if (!ParseIndex(cmbIndex.Text, out idx)) {
                MessageBox.Show("Bad 'Register' value", null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            try {
                uint val = m_slave.ReadEEPROM((uint)idx);
                
                // size
                if ((ushort)cmbSize.SelectedValue == 1) {
                    // Keeps only the low 16 bits, e.g. 0x12345678 becomes 0x5678; with the 32-bit
                    // size the full value read is shown.
                    val = (ushort)val;
                }

                // is hex?
                if (chkHex.IsChecked.HasValue && chkHex.IsChecked.Value) {
                    // Hex output has no prefix, e.g. 255 shows as "FF", so the write handler and
                    // chkHex_Click can parse it back using the hex check box alone.
                    txtValue.Text = val.ToString("X");
                }
                else {
                    txtValue.Text = val.ToString();
                }
            }
            catch (ECATException ex) {
                MessageBox.Show("ERROR reading: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void butWrite_Click(object sender, RoutedEventArgs e) {
            // Writes go one 16-bit word at a time through WriteEEPROM, so the 32-bit size is
            // refused before anything else is checked.
            if ((ushort)cmbSize.SelectedValue == 2) {
                MessageBox.Show("Can not write 32 bits values", null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            ushort idx;
            if (!ParseIndex(cmbIndex.Text, out idx)) {
                MessageBox.Show("Bad 'Register' value", null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            try {
                string val = txtValue.Text;
                bool isHex = chkHex.IsChecked.HasValue && chkHex.IsChecked.Value;
                // A leading "0x" forces hex parsing regardless of the check box, so "0x1F" writes
                // 31 even with hex unchecked. Without the prefix, "1F" fails unless hex is
                // checked.
                if (val.StartsWith("0x")) {
                    val = txtValue.Text.Substring(2);
                    isHex = true;
                }
                ushort usVal;
                // Values outside 0..65535 or with bad digits fail here and nothing is written.
                if (!ushort.TryParse(val, isHex ? System.Globalization.NumberStyles.HexNumber : System.Globalization.NumberStyles.Integer, null, out usVal)) {
                    MessageBox.Show("Bad 'Value' field", null, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                m_slave.WriteEEPROM((uint)idx, usVal);
            }
            catch (ECATException ex) {
                MessageBox.Show("ERROR reading: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Returns false with idx 0 for null or empty text. Everything before the first '=' is
        /// parsed as hex with an optional "0x" prefix. So "1A=Name", "0x1A" and "1A" all give 26,
        /// and a typed "10" means address 16, not ten.
        /// </summary>
        private bool ParseIndex(string strIdx, out ushort idx) {
            if (string.IsNullOrEmpty(strIdx)) {
                idx = 0;
                return false;
            }

            int i = strIdx.IndexOf(INDEX_NAME_SEP);
            if (i != -1) {
                strIdx = strIdx.Substring(0, i);
            }

            if (strIdx.StartsWith("0x")) {
                strIdx = strIdx.Substring(2);
            }

            return ushort.TryParse(strIdx, System.Globalization.NumberStyles.HexNumber, null, out idx);
        }

        private void cmbIndex_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ushort idx;
            if (!ParseIndex(cmbIndex.SelectedValue as string, out idx))
                return;

            ESCItemInfo itemInfo;
            if (!m_EEPROMItemInfoMap.TryGetValue(idx, out itemInfo))
                return;

            // Only map lengths of 1 or 2 words match a size entry; other lengths, or addresses not
            // in the map, leave the current size unchanged.
            if (itemInfo.Length == 1 || itemInfo.Length == 2)
                cmbSize.SelectedValue = itemInfo.Length;
        }

        private void chkHex_Click(object sender, RoutedEventArgs e) {
            // if textbox is empty don't convert anything
            if (txtValue.Text.Length == 0)
                return;

            // Click fires after IsChecked has toggled, so bHex is the new state and the text is
            // parsed in the opposite base. Checking turns "255" into "FF", and unchecking turns
            // "FF" back into "255". Text that does not parse in the old base is left untouched.
            bool bHex = chkHex.IsChecked.HasValue && chkHex.IsChecked.Value;
            uint val;
            if (!uint.TryParse(txtValue.Text, !bHex ? System.Globalization.NumberStyles.HexNumber : System.Globalization.NumberStyles.Integer, null, out val))
                return;

            txtValue.Text = bHex ? val.ToString("X") : val.ToString();
        }

        private uint ReadEEPROMSize() {
            // The low 16 bits of the word at address 62 are treated as the EEPROM size in Kbit
            // minus one.
            ushort configDataSizeInKbit = (ushort)m_slave.ReadEEPROM(62u);
            // Converts Kbit to bytes, and the return converts bytes to words: a stored 1 gives 2
            // Kbit = 256 bytes = 128 words. The result is always a multiple of 64 words, so it is
            // even.
            uint totBytes = (uint)(((uint)(configDataSizeInKbit)+1) * 1024) / 8;
            return totBytes / 2;    // returned as words
        }

        private void butDownload_Click(object sender, RoutedEventArgs e) {
            uint totRegs;
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "All files (*.*)|*.*";
            dlg.ShowDialog();
            if (dlg.FileName == "") {
                return;
            }

            // determine EEPROM size
            try {
                totRegs = this.ReadEEPROMSize();
            }
            catch (ECATException ex) {
                MessageBox.Show("ERROR reading EEPROM size: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            
            // create progress dialog
            ProgressDlg progressDlg = new ProgressDlg($"Reading EEPROM...");
            ECATCtrlFactory.ApplyGlobalResourceDictionary(progressDlg);
            var cancToken = progressDlg.CancToken;
            var progress = progressDlg.Progress;

            // start read process
            progressDlg.SetSingleAction(0, totRegs, () => {
                using (FileStream fs = (FileStream)dlg.OpenFile())
                using (BinaryWriter bw = new BinaryWriter(fs)) {
                    // each read returns 32 bits (two words)
                    for (uint i = 0; i < totRegs; i += 2) {
                        try {
                            uint val = m_slave.ReadEEPROM(i);
                            bw.Write(val);
                        }
                        catch (ECATException ex) {
                            MessageBox.Show("ERROR reading at " + i.ToString() + " : " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
                            // Rethrowing a plain exception stops the loop after the error has been
                            // shown, and the using blocks still close the file.
                            throw new System.Exception("can not read");
                        }

                        // signal progress and check for cancellation
                        progress.Report((int)i);
                        // Cancellation is checked only after each read completes, so a started
                        // read always finishes first.
                        cancToken.ThrowIfCancellationRequested();
                    }
                }
            });
            progressDlg.ShowDialog();
        }

        private void butUpload_Click(object sender, RoutedEventArgs e) {
            uint totRegs;
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Filter = "All files (*.*)|*.*";
            dlg.ShowDialog();
            if (dlg.FileName == "") {
                return;
            }

            // determine EEPROM size
            try {
                totRegs = this.ReadEEPROMSize();
            }
            catch (ECATException ex) {
                MessageBox.Show("ERROR reading EEPROM size: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // check if file size matches
            FileInfo fi = new FileInfo(dlg.FileName);
            // The file must hold one 16-bit word per EEPROM word, which is the same size the
            // download produces.
            if (fi.Length != totRegs*2) {
                MessageBox.Show("Invalid file specified. Must be " + (totRegs*2).ToString() + " bytes", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // are you sure?
            if (MessageBox.Show("Are you sure to overwrite existing EEPROM values from file?", null, MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK) {
                return;
            }

            // create progress dialog
            ProgressDlg progressDlg = new ProgressDlg($"Writing EEPROM...");
            ECATCtrlFactory.ApplyGlobalResourceDictionary(progressDlg);
            var cancToken = progressDlg.CancToken;
            var progress = progressDlg.Progress;

            // start write process
            progressDlg.SetSingleAction(0, totRegs, () => {
                using (FileStream fs = (FileStream)dlg.OpenFile())
                using (BinaryReader br = new BinaryReader(fs)) {
                    // Unlike the download, this loop writes one word per address, reading each
                    // word little-endian from the file in address order.
                    for (uint i = 0; i < totRegs; ++i) {
                        try {
                            ushort val = br.ReadUInt16();
                            m_slave.WriteEEPROM(i, val);
                        }
                        catch (ECATException ex) {
                            MessageBox.Show("ERROR writing at " + i.ToString() + " : " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
                            throw new System.Exception("can not write");
                        }

                        // signal progress and check for cancellation
                        progress.Report((int)i);
                        cancToken.ThrowIfCancellationRequested();
                    }
                }
            });
            progressDlg.ShowDialog();
        }
    }
}
