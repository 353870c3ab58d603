/*
 * Shows a slave's CoE object dictionary in a list, filters it by name, hex index and flag, and
 * reads or writes object values over SDO. Each dictionary object is wrapped in a COEItem whose
 * Value setter raises a change notification, so read or edited bytes appear in the list. Manual
 * reads and writes run item by item through ProgressDlg. Auto-update instead runs a background
 * task that keeps reading the visible rows and copies the results back on the UI thread. The slave
 * object is the lock shared by that task and WriteItems, and a DispatcherTimer rebuilds the task
 * after scrolling or filtering so it follows the visible rows.
 */
using ECATCfg;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;


namespace ECATCfgGUI
{
	partial class OnlineSDODlg : Window
	{
		/// <summary>
		/// Pairs one dictionary object with its last read or edited raw bytes. SubIdx0Pos is the
		/// position, in the current read-all list, of the entry with the same index and sub-index
		/// 0, or -1 if there is none.
		/// </summary>
		class COEItem : INotifyPropertyChanged
		{
			private ECATDictObject m_dictObj;
			private byte[] m_value;
			private int m_subIdx0Pos;

			public COEItem(ECATDictObject dictObj)
			{
				m_dictObj = dictObj;
				m_subIdx0Pos = -1;
			}

			// ---

			public ECATDictObject DictObj
			{
				get { return m_dictObj; }
			}

			public byte[] Value
			{
				get { return m_value; }
				set
				{
					m_value = value;
					NotifyPropertyChanged("Value");
				}
			}

			public int SubIdx0Pos
			{
				get { return m_subIdx0Pos; }
				set { m_subIdx0Pos = value; }
			}

			// returns true if sub-idx exists (must be GE simple array length)
			public bool ExistsSubIdx(byte[][] results)
			{
				if (m_dictObj.IsSimpleArray)
					return true;

				// Example: if sub-index 0 was read back as the single byte 3, then sub-index 4
				// returns false and is skipped, while sub-index 3 returns true. The check only
				// applies when the sub-index 0 entry was already read earlier in the same pass,
				// because results fills in list order. If that result is null or not one byte
				// long, the item is read.
				if (m_dictObj.SubIndexAsInt != 0 && m_subIdx0Pos != -1)
				{
					var res = results[m_subIdx0Pos];
					var mylen = m_dictObj.SubIndexAsInt;
					if (res != null && res.Length == 1 && mylen > res[0])
						return false;
				}
				return true;
			}

			public string GetFullObjName()
			{
				// The index is printed in hex and the sub-index in decimal, for example "0x1018.2
				// 'Name'".
				return string.Format("0x{0:X}.{1} '{2}'", m_dictObj.Index, m_dictObj.SubIndexAsInt, m_dictObj.Name);
			}

		    public bool IsStringType()
		    {
                string dt = m_dictObj.DataType;
                // Matches plain STRING and sized types such as STRING(n); read-all skips these.
                return dt == "STRING" || dt.StartsWith("STRING(");
		    }

            // ---

            public event PropertyChangedEventHandler PropertyChanged;
			private void NotifyPropertyChanged(string propertyName)
			{
				// The handler is copied to a local first, so it cannot become null between the
				// check and the call.
				var e = this.PropertyChanged;
				if (e != null)
					e(this, new PropertyChangedEventArgs(propertyName));
			}
		}


		// ---

		const int IDX_COLUMN_VALUE = 6;

		// ---

		ECATSlave m_slave;
		/// <summary>
		/// Stays null when the slave has no dictionary objects, so RefreshList checks it.
		/// </summary>
		CollectionView m_collView;
		/// <summary>
		/// Set together with m_cancToken by StartUpdateTask, and both are cleared by
		/// StopUpdateTask.
		/// </summary>
		Task m_updateTask;
		CancellationTokenSource m_cancToken;
		DispatcherTimer m_updateTimer;

		// ---

		public OnlineSDODlg(ECATSlave slave) : base()
		{
			InitializeComponent();

			m_slave = slave;

			var dictObjects = slave.GetDictObjects(ECATDictObjectFilter.None);
			if (dictObjects != null && dictObjects.Length > 0)
			{
				var coeItems = new List<COEItem>();
				foreach (ECATDictObject obj in dictObjects)
					coeItems.Add(new COEItem(obj));

				lstDictObjects.ItemsSource = coeItems;
				// The default view wraps the list, so UserFilter can hide rows without changing
				// the underlying list.
				m_collView = (CollectionView)CollectionViewSource.GetDefaultView(lstDictObjects.ItemsSource);
				m_collView.Filter = UserFilter;
			}

			// update handling

			Utils.ListView_SetScrollHandler(lstDictObjects, RestartUpdateTimer);

			// ---

			cmbFlags.Items.Add(new KeyValuePair<ECATDictObjectFlags, string>((ECATDictObjectFlags)0, "All flags"));
			// Entry 0 is "All flags" with value 0, and UserFilter treats SelectedIndex 0 as no
			// flag filter.
			foreach (ECATDictObjectFlags flag in Enum.GetValues(typeof(ECATDictObjectFlags)))
				cmbFlags.Items.Add(NewFlagToStringPair(flag));
			cmbFlags.SelectedIndex = 0;

			// ---

			m_updateTimer = new DispatcherTimer();
			// Each restart resets the 500 ms delay, so continuous scrolling rebuilds the reader
			// only once, after activity pauses.
			m_updateTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
			m_updateTimer.Tick += UpdateTimer_Tick;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancels the background reader and waits for it to finish, so it is not still reading
			// the slave after the window closes.
			StopUpdateTask();
			base.OnClosing(e);
		}

		// ---

		private void RefreshList()
		{
			if (m_collView != null)
				m_collView.Refresh();

			// Filtering changes which rows are visible, so the reader has to be rebuilt for the
			// new range.
			RestartUpdateTimer();
		}

		private void RestartUpdateTimer()
		{
			// Stop followed by Start resets the interval. Nothing happens while auto-update is
			// off.
			if (IsAutoUpdate())
			{
				m_updateTimer.Stop();
				m_updateTimer.Start();
			}
		}

		private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
		{
			RefreshList();
		}

		private void cmbFlags_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RefreshList();
		}

		private bool UserFilter(object item)
		{
			// A row passes if the filter text is empty or appears, ignoring case, in the name or
			// in the index as uppercase hex without a prefix (so "10" matches 0x1018). It must
			// also have the selected flag set, unless "All flags" is chosen.
			ECATDictObject obj = ((COEItem)item).DictObj;

			// Index / Name 

			bool res0 = (String.IsNullOrEmpty(txtFilter.Text) || (obj.Name.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0 || obj.Index.ToString("X").IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0));

			// Flags 

			bool res1 = cmbFlags.SelectedIndex <= 0 || obj.Flags.HasFlag((ECATDictObjectFlags)cmbFlags.SelectedValue);

			// ---

			return res0 && res1;
		}

		private static KeyValuePair<ECATDictObjectFlags, string> NewFlagToStringPair(ECATDictObjectFlags flag)
		{
			return new KeyValuePair<ECATDictObjectFlags, string>(flag, flag.GetDescription());
		}

		private void lstDictObjects_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			DependencyObject originalSource = (DependencyObject)e.OriginalSource;
			// Walks up from the clicked element to its row, so clicks outside a row do nothing.
			ListViewItem listViewItem = Utils.FindVisualParent<ListViewItem>(originalSource);

			if (listViewItem == null)
				return;

			COEItem coeItem = (COEItem)lstDictObjects.ItemContainerGenerator.ItemFromContainer(listViewItem);
			if (coeItem == null)
				return;

			// Objects flagged RO open the editor in read-only mode.
			bool readOnly = coeItem.DictObj.Flags.HasFlag(ECATDictObjectFlags.RO);

			var editDlg = new EditValueDlg(coeItem.Value, coeItem.DictObj.BitLen, readOnly, null, coeItem.DictObj.EnumValues);
			ECATCtrlFactory.ApplyGlobalResourceDictionary(editDlg);

			var dlgResult = editDlg.ShowDialog();
			if (dlgResult.HasValue && dlgResult.Value)
			{
				// The edit is always stored locally. It reaches the slave at once only with
				// auto-update or write-on-edit on; otherwise it waits for the Write button.
				coeItem.Value = editDlg.ResultValue;

				// create list of write data and invoke write routine

				if ((IsAutoUpdate() || (chkWriteOnEdit.IsChecked.HasValue && chkWriteOnEdit.IsChecked.Value)))
				{
					var writeList = new List<COEItem>() { coeItem };
					WriteItems(writeList);
				}
			}
		}

		private void AutoSizeListViewColumn(ListView listview, int columnIdx)
		{
			GridView gridView = listview.View as GridView;
			if (gridView != null)
			{
				var col = gridView.Columns[columnIdx];
				// Setting the width to 0 first forces a re-measure, which assigning NaN to a
				// column already at NaN would not do.
				col.Width = 0;
				col.Width = double.NaN;  // enable auto-size-width
			}
		}

		private void CalcSubIdx0Positions(List<COEItem> readList, ILogger log)
		{
			// Builds a key-to-position map over readList, then points each nonzero sub-index at
			// its sub-index 0 entry. On a duplicate key the error is reported and the first
			// position is kept.
			Dictionary<int, int> tempMap = new Dictionary<int, int>(readList.Count);  // map object key to readList index

			int posIdx = 0;
			foreach (COEItem coeItem in readList)
			{
				try
				{
					tempMap.Add(GetMapKey(coeItem), posIdx);  // throws an exception in case the key to add is already existing
				}
				catch (ArgumentException)
				{
					string msg = String.Format("ERROR in object dictionary: duplicate Index/SubIndex: 0x{0:X}.{1}", coeItem.DictObj.Index, coeItem.DictObj.SubIndexAsInt);
					log.PrintMessage(msg, enuLogLevels.LEV_ERROR);
					MessageBox.Show(msg, "", MessageBoxButton.OK, MessageBoxImage.Error);
				}

				// Resets the value on every item so positions from an earlier read-all do not
				// carry over.
				coeItem.SubIdx0Pos = -1;
				posIdx++;
			}

			// ---
			
			int idx0Pos = 0;
			foreach (COEItem coeItem in readList)
			{
				if (coeItem.DictObj.SubIndexAsInt != 0)
				{
					if (tempMap.TryGetValue(GetMapKey(coeItem.DictObj.Index, 0), out idx0Pos))
						coeItem.SubIdx0Pos = idx0Pos;
				}
			}
		}

		private int GetMapKey(COEItem item)
		{
			return GetMapKey(item.DictObj.Index, item.DictObj.SubIndexAsInt);
		}

		/// <summary>
		/// The index sits in the low 16 bits and the sub-index above it; for example 0x1018.2 gives
		/// 0x21018.
		/// </summary>
		private int GetMapKey(int idx, int subidx)
		{
			return idx + (subidx << 16);
		}

		private void ReadItems(System.Collections.IList list, bool readAll)
		{
			List<COEItem> readList = new List<COEItem>(list.Count);
			foreach (COEItem listItem in list)
			{
				// Objects flagged neither RO nor RW are never read. Read-all also leaves out
				// string types.
				if ((listItem.DictObj.Flags & (ECATDictObjectFlags.RO | ECATDictObjectFlags.RW)) == 0)
					continue;

				if (!readAll || !listItem.IsStringType())
					readList.Add(listItem);
			}

			if (readList.Count == 0)
				return;

			var progress = new ProgressDlg(String.Format("Reading {0} items...", readList.Count));
			ECATCtrlFactory.ApplyGlobalResourceDictionary(progress);

			CancellationToken cancToken = progress.CancToken;
			var pr = progress.Progress;
			var log = m_slave.Master.Project.Factory.Logger as ILogger;
			var behaviour = (chkShowErrors.IsChecked.Value ? ProgressDlg.ErrorBehaviour.askOnError : ProgressDlg.ErrorBehaviour.continueOnError);

			// Filled by the worker actions in list order and applied only after the dialog closes.
			// Items that were read before a cancellation or error still receive their values.
			byte[][] results = new byte[readList.Count][];

			// Sub-index 0 positions are only needed for the array-length check that read-all
			// performs.
			if (readAll)
				CalcSubIdx0Positions(readList, log);

			progress.SetActionOnList(readList, behaviour, (i, item) =>
			{
				cancToken.ThrowIfCancellationRequested();

				COEItem coeItem = (COEItem)item;

				if (readAll && !coeItem.ExistsSubIdx(results))
					return;

				try
				{
					results[i] = m_slave.ReadSDO_Array(coeItem.DictObj);
				}
				catch (ECATException ex)
				{
					string name = coeItem.GetFullObjName();
					string msg = String.Format("{0} ({1})", ex.Message, ex.Code);
					log.PrintMessage("ERROR reading " + name + ": " + msg, enuLogLevels.LEV_ERROR);
					// Rethrown as a plain exception carrying the object name, so ProgressDlg's
					// error prompt shows which object failed.
					throw new Exception("can not read\n" + name + "\n" + msg);
				}
			});

			progress.ShowDialog();

			for (int i = 0; i < readList.Count; i++)
			{
				if (results[i] != null)
					readList[i].Value = results[i];
			}

			AutoSizeListViewColumn(lstDictObjects, IDX_COLUMN_VALUE);
		}

		private void WriteItems(System.Collections.IList list)
		{
			// Items never read or edited (null Value) and RO objects are left out.
			List<COEItem> writeList = new List<COEItem>(list.Count);
			foreach (COEItem listItem in list)
			{
				if (listItem.Value == null)
					continue;

				if (!listItem.DictObj.Flags.HasFlag(ECATDictObjectFlags.RO))
					writeList.Add(listItem);
			}

			if (writeList.Count == 0)
				return;

			var progress = new ProgressDlg(String.Format("Writing {0} items...", writeList.Count));
			ECATCtrlFactory.ApplyGlobalResourceDictionary(progress);

			CancellationToken cancToken = progress.CancToken;
			var pr = progress.Progress;

			var log = m_slave.Master.Project.Factory.Logger as ILogger;
			var behaviour = (chkShowErrors.IsChecked.Value ? ProgressDlg.ErrorBehaviour.askOnError : ProgressDlg.ErrorBehaviour.continueOnError);

			progress.SetActionOnList(writeList, behaviour, (i, item) =>
			{
				cancToken.ThrowIfCancellationRequested();

				COEItem coeItem = (COEItem)item;
				try
				{
					m_slave.WriteSDO_Array(coeItem.DictObj, coeItem.Value);
				}
				catch (ECATException ex)
				{
					string name = coeItem.GetFullObjName();
					string msg = String.Format("{0} ({1})", ex.Message, ex.Code);
					log.PrintMessage("ERROR writing " + name + ": " + msg, enuLogLevels.LEV_ERROR);
					throw new Exception("can not write\n" + name + "\n" + msg);
				}
			});

			// The UI thread holds the slave lock while the dialog pumps messages. The background
			// reader therefore waits at its next read until the write and the optional read-back
			// are done.
			lock (m_slave)
			{
				progress.ShowDialog();

				// Reads written values back when auto-update is off, or when read-after-write is
				// checked.
				if (!IsAutoUpdate() || (chkReadAfterWrite.IsChecked.HasValue && chkReadAfterWrite.IsChecked.Value))
					ReadItems(writeList, false);
			}
		}

		private void butRead_Click(object sender, RoutedEventArgs e)
		{
			ReadItems(lstDictObjects.SelectedItems, false);
		}

		private void butReadAll_Click(object sender, RoutedEventArgs e)
		{
			// Items holds only the rows that currently pass the filter.
			ReadItems(lstDictObjects.Items, true);
		}

		private void butWrite_Click(object sender, RoutedEventArgs e)
		{
			WriteItems(lstDictObjects.SelectedItems);
		}

		private void butAddStartup_Click(object sender, RoutedEventArgs e)
		{
			var ecatFactory = m_slave.Master.Project.Factory;
			int cntOk = 0;

			foreach (COEItem listItem in lstDictObjects.SelectedItems)
			{
				if (listItem.Value == null)
					continue;

				ECATDictObject dictObj = listItem.DictObj;
				if (dictObj.Flags.HasFlag(ECATDictObjectFlags.RO))
					continue;

				// Adds one startup command per selected writable item that has a value, and counts
				// only the commands AddCoeInitCmd accepts.
				var initCmd = ecatFactory.CreateCoeInitCmdFromDictObj(dictObj);
				initCmd.Data = listItem.Value;

				if (m_slave.AddCoeInitCmd(initCmd))
					cntOk++;
			}

			MessageBox.Show(String.Format("{0} objects added to Startup commands", cntOk), "", MessageBoxButton.OK, MessageBoxImage.Information);
		}

		private void chkAutoUpdate_Checked(object sender, RoutedEventArgs e)
		{
			StartUpdateTask();
			UpdateControls();
		}

		private void chkAutoUpdate_Unchecked(object sender, RoutedEventArgs e)
		{
			StopUpdateTask();
			UpdateControls();
		}

		private bool IsAutoUpdate()
		{
			// An indeterminate checkbox counts as off.
			if (chkAutoUpdate.IsChecked.HasValue)
				return chkAutoUpdate.IsChecked.Value;
			else
				return false;
		}

		private void UpdateControls()
		{
			bool autoUpdate = IsAutoUpdate();

			// The manual read and write buttons stay disabled while auto-update runs.
			butRead.IsEnabled = !autoUpdate;
			butReadAll.IsEnabled = !autoUpdate;
			butWrite.IsEnabled = !autoUpdate;
		}

		private void StartUpdateTask()
		{
			int minIndex, maxIndex;
			// Only the rows currently on screen are read. If none are visible, no task is started.
			if (!Utils.ListView_GetVisibleItems(lstDictObjects, out minIndex, out maxIndex))
				return;

			// create list of objects to read
			List<COEItem> readList = new List<COEItem>(maxIndex - minIndex + 1);
			for (int i = minIndex; i <= maxIndex; i++)
			{
				COEItem coeItem = (COEItem)lstDictObjects.Items[i];

				if ((coeItem.DictObj.Flags & (ECATDictObjectFlags.RO | ECATDictObjectFlags.RW)) == 0)
					continue;

				readList.Add(coeItem);
			}

			if (readList.Count == 0)
				return;

			// create task
			m_cancToken = new CancellationTokenSource();
			CancellationToken cancToken = m_cancToken.Token;

			var log = m_slave.Master.Project.Factory.Logger as ILogger;

			// Shared between the worker and the progress callback. Report runs the callback on the
			// UI thread, which copies the latest bytes into the items once per cycle.
			byte[][] results = new byte[readList.Count][];

			IProgress<int> pr = new Progress<int>((value) =>
			{
				for (int i = 0; i < readList.Count; i++)
				{
					if (results[i] != null)
						readList[i].Value = results[i];
				}
			});

			m_updateTask = Task.Run(() =>
			{
				int cycleCnt = 0;

				while (!cancToken.IsCancellationRequested)
				{
					for (int i = 0; i < readList.Count && !cancToken.IsCancellationRequested; i++)
					{
						var coeItem = readList[i];

						try
						{
							// only enter critical region if data has to be read

							lock (m_slave)
							{
								// Locking around each single read lets WriteItems get the lock
								// between reads.
								results[i] = m_slave.ReadSDO_Array(coeItem.DictObj);
							}
						}
						catch (ECATException ex)
						{
							string name = coeItem.GetFullObjName();
							string msg = String.Format("{0} ({1})", ex.Message, ex.Code);

							// The error is logged and the cycle continues. results[i] keeps its
							// previous value.
							log.PrintMessage("ERROR reading " + name + ": " + msg, enuLogLevels.LEV_ERROR);
						}
					}

					pr.Report(cycleCnt);

					cycleCnt++;
					cancToken.WaitHandle.WaitOne(500);  // wait 500 ms or until the CancellationToken is signaled
				}
			});
		}

		void UpdateTimer_Tick(object sender, EventArgs e)
		{
			// The timer is one-shot in effect: StopUpdateTask stops it before the task is rebuilt.
			// While WriteItems holds the slave lock on this thread (its dialogs pump messages), the
			// reader cannot finish, so waiting for it would deadlock: the next tick rebuilds it.
			if (Monitor.IsEntered(m_slave))
				return;
			// Stops the timer, so it acts as one-shot until the next scroll or filter change
			// restarts it.
			StopUpdateTask();
			StartUpdateTask();
		}

		private void StopUpdateTask()
		{
			// stop Dispatcher timer

			m_updateTimer.Stop();

			// cancel task

			if (m_updateTask != null)
			{
				Trace.Assert(m_cancToken != null);
				m_cancToken.Cancel();
				// Blocks the UI thread for at most the current read, because the loop checks the
				// token between reads and WaitOne returns as soon as the token is cancelled.
				m_updateTask.Wait();
				m_cancToken.Dispose();
				m_cancToken = null;
				m_updateTask = null;
			}
		}
	}
}
