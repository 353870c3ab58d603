/*
 * Compares a bus scan result with the current configuration and lets the user edit the
 * configuration to match it. Edits such as delete, move and copy go to a clone of the original
 * master, shown in treeCurrentCfg, while treeScanResult shows the scanned master. After each edit
 * the trees are compared again by position: red marks slaves whose VendorProductRevision differs,
 * blue marks slaves or subnetworks present on one side only, and light grey marks disabled
 * configuration slaves. OK moves the edited clone back into the original master, and only if
 * something changed. Copy All instead replaces the original with the whole scan result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ECATCfg;

namespace ECATCfgGUI
{
    internal partial class ScanResultDlg : Window
    {
        /// <summary>
        /// The master the dialog was opened with; it is changed only by butOK_Click or
        /// butCopyAll_Click.
        /// </summary>
        private ECATMaster m_origMaster;
        /// <summary>
        /// Working copy made with Clone(true); every edit button acts on this master through
        /// treeCurrentCfg.
        /// </summary>
        private ECATMaster m_copyMaster;
        private ECATMaster m_scanResultMaster;
        private static readonly Brush COLOR_DIFFERENT = Brushes.Red;
        private static readonly Brush COLOR_MISSING = Brushes.Blue;
        private static readonly Brush COLOR_NORMAL = Brushes.Black;
        private static readonly Brush COLOR_DISABLED = Brushes.LightGray;
        /// <summary>
        /// Set by every successful delete, move or copy; without it OK leaves the original master
        /// untouched.
        /// </summary>
        private bool m_modified;

        public ScanResultDlg(ECATMaster origMaster, ECATMaster scanResultMaster)
        {
            InitializeComponent();

            m_origMaster = origMaster;
            m_scanResultMaster = scanResultMaster;
            m_copyMaster = origMaster.Clone(true);

            treeCurrentCfg.ItemsSource = m_copyMaster.SlavesList.Items;
            treeScanResult.ItemsSource = m_scanResultMaster.SlavesList.Items;
            UpdateButtons();
            // The tree items do not exist yet, so the comparison must wait until the trees have
            // been rendered.
            DelayedCompareTrees();
        }

        // must have an immediate call after setting ItemSource and before using the treeView items
        // WPF is too buggy and that is the only way to make it work
        private void DelayedCompareTrees()
        {
            // Render priority queues CompareTrees behind the layout pass, so ContainerFromItem can
            // find the TreeViewItems created for the new ItemsSource or for the edited lists.
            Dispatcher.BeginInvoke(new Action(CompareTrees),
                System.Windows.Threading.DispatcherPriority.Render);
        }

        private void CompareTrees()
        {
            // Every item is set back to black first, so marks left from an earlier comparison do
            // not remain after an edit.
            Action<TreeViewItem> resetTextColor = item => { item.Foreground = COLOR_NORMAL; };
            Utils.DoActionOnAllVisualChildren(treeScanResult, resetTextColor);
            Utils.DoActionOnAllVisualChildren(treeCurrentCfg, resetTextColor);
            CompareSlavesLists(m_scanResultMaster.SlavesList, m_copyMaster.SlavesList);
        }

        /// <summary>
        /// list1 comes from the scan and list2 from the configuration. Disabled configuration
        /// slaves are greyed and then skipped, so enabled slaves are paired by position. Example:
        /// scan [A,B,C] and configuration [A,X(disabled),B,C] pair A-A, B-B and C-C, and nothing is
        /// blue.
        /// </summary>
        private void CompareSlavesLists(ECATSlavesList list1, ECATSlavesList list2)
        {
            var list2EnabledSlaves = new List<ECATSlave>(list2.Count);
            foreach (var slave in list2)
            {
                if (slave.Enabled)
                    list2EnabledSlaves.Add(slave);
                else
                    MarkSlave(treeCurrentCfg, slave, COLOR_DISABLED, true);
            }

            // only compare enabled slaves
            {
                // Only indexes present on both sides are compared; the remaining slaves of the
                // longer side are handled below.
                int min = Math.Min(list1.Count, list2EnabledSlaves.Count);
                for (int i = 0;i < min;i++)
                    CompareSlaves(list1[i], list2EnabledSlaves[i]);
            }

            // Extra scanned slaves are marked blue together with all their subnetworks. Example: 5
            // scanned and 3 enabled gives scan indexes 3 and 4 in blue.
            if (list1.Count > list2EnabledSlaves.Count)
            {
                for (int i = list2EnabledSlaves.Count; i < list1.Count;i++)
                    MarkSlave(treeScanResult, list1[i], COLOR_MISSING, true);
            }
            else if (list2EnabledSlaves.Count > list1.Count)
            {
                for (int i = list1.Count; i < list2EnabledSlaves.Count;i++)
                    MarkSlave(treeCurrentCfg, list2EnabledSlaves[i], COLOR_MISSING, true);
            }
        }

        /// <summary>
        /// A type mismatch marks only the two slaves themselves; their subnetworks are still
        /// compared one by one, so a matching subtree below them stays black.
        /// </summary>
        private void CompareSlaves(ECATSlave slave1, ECATSlave slave2)
        {
            if (slave1.Template.VendorProductRevision != slave2.Template.VendorProductRevision)
            {
                MarkSlave(treeScanResult, slave1, COLOR_DIFFERENT, false);
                MarkSlave(treeCurrentCfg, slave2, COLOR_DIFFERENT, false);
            }

            {
                // Subnetworks are paired by index in the same way as slaves; each pair is compared
                // again through CompareSlavesLists.
                int min = Math.Min(slave1.SubNetworks.Count, slave2.SubNetworks.Count);

                for (int i = 0;i < min;i++)
                    CompareSlavesLists(slave1.SubNetworks[i], slave2.SubNetworks[i]);
            }

            // A subnetwork that exists on one side only is marked blue, including every slave
            // inside it.
            if (slave1.SubNetworks.Count > slave2.SubNetworks.Count)
            {
                for (int i = slave2.SubNetworks.Count; i < slave1.SubNetworks.Count;i++)
                    MarkSlaveList(treeScanResult, slave1.SubNetworks[i], COLOR_MISSING);
            }
            else if (slave2.SubNetworks.Count > slave1.SubNetworks.Count)
            {
                for (int i = slave1.SubNetworks.Count; i < slave2.SubNetworks.Count;i++)
                    MarkSlaveList(treeCurrentCfg, slave2.SubNetworks[i], COLOR_MISSING);
            }
        }

        /// <summary>
        /// With recursive set, the color also goes to every subnetwork of the slave and to all
        /// slaves below it.
        /// </summary>
        private void MarkSlave(TreeView tree, ECATSlave slave, Brush color, bool recursive)
        {
            var item = Utils.ContainerFromItem(tree, slave);
            item.Foreground = color;
            if (recursive)
            {
                foreach (var subNetwork in slave.SubNetworks)
                    MarkSlaveList(tree, subNetwork, color);
            }
        }

        /// <summary>
        /// Marks the list's own tree item and then every slave in it, always recursively.
        /// </summary>
        private void MarkSlaveList(TreeView tree, ECATSlavesList list, Brush color)
        {
            var item = Utils.ContainerFromItem(tree, list);
            item.Foreground = color;
            foreach (var slave in list)
                MarkSlave(tree, slave, color, true);
        }

        private void butOK_Click(object sender, RoutedEventArgs e)
        {
            // Without edits the original master keeps its objects, and the clone is simply
            // discarded.
            if (m_modified)
            {
                // replaces the contents of m_origMaster with the contents of m_copyMaster
                m_origMaster.MoveAllSlavesFromMaster(m_copyMaster, false, false);
            }
            DialogResult = true;
        }

        private void butDel_Click(object sender, RoutedEventArgs e)
        {
            // Only slaves can be deleted; a selected list or nothing selected does nothing.
            if (!(treeCurrentCfg.SelectedItem is ECATSlave))
                return;
            var slave = (ECATSlave)treeCurrentCfg.SelectedItem;
            {
                // A slave's Parent is the ECATSlavesList that holds it, top-level or subnetwork.
                var list = (ECATSlavesList)slave.Parent;
                list.RemoveSlave(slave);
            }
            m_modified = true;
            DelayedCompareTrees();
        }

        private void butUp_Click(object sender, RoutedEventArgs e)
        {
            if (!(treeCurrentCfg.SelectedItem is ECATSlave))
                return;
            var slave = (ECATSlave)treeCurrentCfg.SelectedItem;
            var list = (ECATSlavesList)slave.Parent;
            int slaveIdx = list.GetSlaveIdx(slave);
            // Index 0 is already first, and -1 means the slave was not found in its parent list.
            if (slaveIdx == -1 || slaveIdx == 0)
                return;
            // Remove and then reinsert: for index 2 the slave is removed, then inserted before
            // index 1, so it ends at position 1.
            list.RemoveSlave(slave);
            // If the insert is refused, the message shows the description of LastResult and the
            // handler returns without setting m_modified or comparing again.
            if (!list.InsertSlaveBeforeIdx(slave, slaveIdx - 1))
            {
                string resultStr = Utils.GetEnumDescription(list.LastResult);
                MessageBox.Show("Can not insert this slave here:\n" + resultStr, "",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The slave is selected again after reinsertion so the buttons stay enabled and it can
            // be moved again.
            Utils.SelectItem(treeCurrentCfg, slave);
            m_modified = true;
            DelayedCompareTrees();
        }

        private void butDown_Click(object sender, RoutedEventArgs e)
        {
            if (!(treeCurrentCfg.SelectedItem is ECATSlave))
                return;
            var slave = (ECATSlave)treeCurrentCfg.SelectedItem;
            var list = (ECATSlavesList)slave.Parent;
            int slaveIdx = list.GetSlaveIdx(slave);
            // Example in a list of 5: index 2 is removed, leaving 4, then inserted before index 3,
            // so the slave moves one step down.
            if (slaveIdx == -1 || slaveIdx == (list.Count - 1))
                return;
            list.RemoveSlave(slave);
            if (!list.InsertSlaveBeforeIdx(slave, slaveIdx + 1))
            {
                string resultStr = Utils.GetEnumDescription(list.LastResult);
                MessageBox.Show("Can not insert this slave here:\n" + resultStr, "",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            Utils.SelectItem(treeCurrentCfg, slave);
            m_modified = true;
            DelayedCompareTrees();
        }

        private void butCopyLeft_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected on the left, the copy goes into the top-level slave list.
            var dest = treeCurrentCfg.SelectedItem;
            if (dest == null)
                dest = m_copyMaster.SlavesList;
            var source = treeScanResult.SelectedItem;
            if (!(source is ECATSlave))
                return;
            // The scanned slave is cloned, so the scan result tree keeps its own object.
            var clonedSlave = ((ECATSlave)source).Clone(false);
            ECATSlavesList destList;
            bool result;
            // A selected list gets the copy as its first slave; AddSlave is used when the list is
            // empty.
            if (dest is ECATSlavesList)
            {
                destList = (ECATSlavesList)dest;
                if (destList.Count == 0)
                    result = destList.AddSlave(clonedSlave);
                else
                    result = destList.InsertSlaveBeforeIdx(clonedSlave, 0);
            }
            else
            {
                // A selected slave gets the copy right after it in the same parent list.
                var destSlave = (ECATSlave)dest;
                destList = (ECATSlavesList)destSlave.Parent;
                int slaveIdx = destList.GetSlaveIdx(destSlave);
                result = destList.InsertSlaveBeforeIdx(clonedSlave, slaveIdx + 1);
            }
            if (!result)
            {
                string resultStr = Utils.GetEnumDescription(destList.LastResult);
                MessageBox.Show("Can not insert this slave here:\n" + resultStr, "",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            Utils.SelectItem(treeCurrentCfg, clonedSlave);
            m_modified = true;
            DelayedCompareTrees();
        }

        private void butCopyAll_Click(object sender, RoutedEventArgs e)
        {
            // Cancel keeps both masters unchanged; OK replaces the whole configuration and closes
            // the dialog.
            var result = MessageBox.Show(
                "Your current EtherCAT network configuration (including PLC I/O mappings) will be lost and overwritten.\n\n"
                + "Continue anyway?", "", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            if (result == MessageBoxResult.Cancel)
                return;
            // The scan result master is moved into the original master, so any edits made in the
            // working copy are dropped.
            m_origMaster.MoveAllSlavesFromMaster(m_scanResultMaster, false, false);
            DialogResult = true;
        }
        
        private void tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Called on start and on every selection change in either tree.
        /// </summary>
        private void UpdateButtons()
        {
            butMoveUp.IsEnabled = butMoveDown.IsEnabled = butDel.IsEnabled =
                treeCurrentCfg.SelectedItem is ECATSlave;
            // Copying needs a scanned slave on the right and any item selected on the left to
            // insert at.
            butCopyLeft.IsEnabled = treeScanResult.SelectedItem is ECATSlave
                && treeCurrentCfg.SelectedItem != null;
        }
    }
}
