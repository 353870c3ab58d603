/*
 * Lets the user read a block of ESC registers, edit them in a grid and write them back, either one
 * row or the whole block. The start address comes from a combo filled from a resource map of known
 * registers, whose byte lengths also preset the length box. After a read, the raw bytes are cut
 * into ESCItem rows, each sized by the map or as a single byte when unknown, so the rows cover the
 * buffer back to back. Writing all rows relies on that layout: their value bytes are concatenated
 * and written from the first row's address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ECATCfg;

namespace ECATCfgGUI {
    /// <summary>
    /// Interaction logic for OnlineESCDlg.xaml
    /// </summary>
    partial class OnlineESCDlg : Window {

        /// <summary>
        /// Upper limit, in bytes, on a single read.
        /// </summary>
        private const int ECAT_MAX_VALUE_LEN = 128;
        private const char INDEX_NAME_SEP = '=';

        private ECATSlave m_slave;
        private Dictionary<ushort, ESCItemInfo> m_ESCItemInfoMap;

        public OnlineESCDlg(ECATSlave slave) {
            InitializeComponent();
            m_slave = slave;
            m_ESCItemInfoMap = ESCItemInfo.LoadESCItemInfoMap(Properties.Resources.ESC_registers);

            // add all to combobox
            foreach (KeyValuePair<ushort, ESCItemInfo> pair in m_ESCItemInfoMap) {
                // Entries read "hex=name" so ParseIndex can recover the address; the same map
                // later sizes the grid rows.
                cmbStart.Items.Add(pair.Key.ToString("X") + INDEX_NAME_SEP + pair.Value.Name);
            }
        }

        /// <summary>
        /// Null or empty text fails with idx 0. Text before the first '=' is parsed as hex with an
        /// optional "0x" prefix, e.g. "0x120" gives 288.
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

        private void butRead_Click(object sender, RoutedEventArgs e) {
            ushort start, length;
            // Start is hex, but Length is parsed as decimal bytes, so "10" means ten bytes.
            if (!ParseIndex(cmbStart.Text, out start) || !ushort.TryParse(txtLength.Text, out length)) {
                MessageBox.Show("Bad 'Start' or 'Length' values", null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (length > ECAT_MAX_VALUE_LEN) {
                MessageBox.Show("Invalid 'Length': max is " + ECAT_MAX_VALUE_LEN.ToString(), null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // attempt to read
            byte[] registers;
            try {
                registers = m_slave.ReadReg_Array(start, length);
            }
            catch (ECATException ex) {
                MessageBox.Show("ERROR reading: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // process all registers to build item list with addressable registers
            List<ESCItem> items = new List<ESCItem>();
            // Each step advances by the row's length, which is never zero because ESCItem accepts
            // only 1, 2, 4 or 8. For example, suppose the map gives 0x10 a length of 2 and has no
            // entry for 0x12. Reading 4 bytes from 0x10 then yields rows 0x10 (2 bytes), 0x12 and
            // 0x13 (1 byte each).
            for (int i = 0; i < registers.Length;) {
                ESCItem item = new ESCItem(start, (ushort)i, registers, m_ESCItemInfoMap);
                items.Add(item);
                i += item.Length;
            }
            // Every read replaces the grid rows with a new list, so butWriteAll_Click writes the
            // block from the last read.
            gridValues.ItemsSource = items;
        }

        private void butWriteSingle_Click(object sender, RoutedEventArgs e) {
            ESCItem item = gridValues.SelectedItem as ESCItem;
            if (item == null) {
                MessageBox.Show("Invalid value to write", null, MessageBoxButton.OK, MessageBoxImage.Hand); ;
                return;
            }

            // attempt to write
            try {
                // Writes only the selected row, at its own address and byte length.
                m_slave.WriteReg(item.Index, item.Length, item.Value);
            }
            catch (ECATException ex) {
                MessageBox.Show("ERROR writing: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand); ;
            }
        }

        private void butWriteAll_Click(object sender, RoutedEventArgs e) {
            if (MessageBox.Show("Are you sure to write ALL registers in the grid?", null, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) != MessageBoxResult.OK) {
                return;
            }

            // When nothing has been read, ItemsSource is not a list and nothing is written.
            var items = gridValues.ItemsSource as List<ESCItem>;
            if (items == null || items.Count == 0) {
                MessageBox.Show("Invalid list of values to write", null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // determine start index and full buffer
            ushort start_idx = items[0].Index;
            List<byte> allValues = new List<byte>();
            foreach (ESCItem item in items) {
                // Bytes come out in BitConverter's machine order, the same order used when each
                // row was decoded from the read buffer.
                allValues.AddRange(item.GetValueArray());
            }
            byte[] vals = allValues.ToArray();

            // write to ECAT
            try {
                m_slave.WriteReg_Array(start_idx, (ushort)vals.Length, vals);
            }
            catch (ECATException ex) {
                MessageBox.Show("ERROR writing: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand); ;
            }
        }

        private void cmbStart_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ushort idx;
            if (!ParseIndex(cmbStart.SelectedValue as string, out idx))
                return;

            // Unknown addresses leave the length box unchanged; known ones set it to the
            // register's byte count.
            ESCItemInfo itemInfo;
            if (!m_ESCItemInfoMap.TryGetValue(idx, out itemInfo))
                return;

            // known register
            txtLength.Text = itemInfo.Length.ToString();
        }

        // -------------------------------------------------

        class ESCItem : INotifyPropertyChanged {
            /// <summary>
            /// Fallback description for addresses missing from the map or not fitting in the
            /// buffer: one byte, named "?".
            /// </summary>
            private static readonly ESCItemInfo s_unknownESCItem = new ESCItemInfo(1, "?");

            private ushort m_index;
            private ulong m_value;
            private ESCItemInfo m_ESCItemInfo;

            /// <summary>
            /// The address is start plus offset, and the value is decoded from values at offset
            /// using the described length. A register that would run past the buffer end becomes a
            /// one-byte "?" row, e.g. a 4-byte register starting two bytes before the end. Any
            /// other length than 1, 2, 4 or 8 throws ArgumentException.
            /// </summary>
            public ESCItem(ushort start, ushort offset, byte[] values, Dictionary<ushort, ESCItemInfo> escInfoMap) {
                m_index = (ushort)(start + offset);
                if (!escInfoMap.TryGetValue(m_index, out m_ESCItemInfo)) {
                    m_ESCItemInfo = s_unknownESCItem;
                }
                if (offset + m_ESCItemInfo.Length > values.Length) {
                    // invalid length, despite defined register. Force to unknown
                    m_ESCItemInfo = s_unknownESCItem;
                }

                // set value
                switch (m_ESCItemInfo.Length) {
                    case 1:
                        m_value = values[offset];
                        break;
                    case 2:
                        m_value = BitConverter.ToUInt16(values, offset);
                        break;
                    case 4:
                        m_value = BitConverter.ToUInt32(values, offset);
                        break;
                    case 8:
                        m_value = BitConverter.ToUInt64(values, offset);
                        break;
                    default:
                        throw new ArgumentException("Invalid ESC item length");
                }
            }

            public ushort Index { get { return m_index; } }
            public string Name { get { return m_ESCItemInfo.Name; } }
            public ushort Length { get { return m_ESCItemInfo.Length; } }

            // -------------------- value
            public ulong Value {
                get { return m_value; }

                // Out-of-range input is dropped, e.g. 300 on a one-byte row keeps the old value.
                // Both notifications still fire, so the grid redraws the stored value.
                set {
                    ulong maxAllowedValue;
                    switch (m_ESCItemInfo.Length) {
                        case 1:
                            maxAllowedValue = byte.MaxValue;
                            break;
                        case 2:
                            maxAllowedValue = ushort.MaxValue;
                            break;
                        case 4:
                            maxAllowedValue = uint.MaxValue;
                            break;
                        case 8:
                            maxAllowedValue = ulong.MaxValue;
                            break;
                        default:
                            throw new ArgumentException("Invalid ESC item length");
                    }
                    if (value <= maxAllowedValue) {
                        m_value = value;
                    }
                    // notify also value in hex
                    NotifyPropertyChanged();
                    // The call without an argument reports "Value" through CallerMemberName;
                    // ValueHex is derived from the same field and needs its own notice.
                    NotifyPropertyChanged("ValueHex");
                }
            }

            /// <summary>
            /// Bytes for writing, exactly Length long, keeping only the low bytes of the stored
            /// value.
            /// </summary>
            public byte[] GetValueArray() {
                switch (m_ESCItemInfo.Length) {
                    case 1:
                        return new byte[] { (byte)m_value };
                    case 2:
                        return BitConverter.GetBytes((ushort)m_value);
                    case 4:
                        return BitConverter.GetBytes((uint)m_value);
                    case 8:
                        return BitConverter.GetBytes(m_value);
                    default:
                        throw new ArgumentException("Invalid ESC item length");
                }
            }

            public string ValueHex {
                // Zero-padded to two digits per byte, e.g. a 2-byte value 31 shows as "001F".
                get { return m_value.ToString("X" + (m_ESCItemInfo.Length * 2).ToString()); }
                set {
                    ulong val;
                    // Text that is not hex is ignored; valid hex goes through Value and its range
                    // check.
                    if (ulong.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out val)) {
                        this.Value = val;
                    }
                }
            }

            //implementation of INotifiPropertyChanged
            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged([CallerMemberName] string propertyName = "") {
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Assigns and notifies only when the new value differs, and returns whether it
            /// changed.
            /// </summary>
            private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "") {
                if (object.Equals(storage, value))
                    return false;

                storage = value;
                NotifyPropertyChanged(propertyName);
                return true;
            }
        }
    }
}
