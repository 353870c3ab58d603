/*
 * Shows a master's init command log records in a list that can be narrowed by slave, result,
 * transition and command type. ReadAll runs at construction and from the update button, reading
 * every record between the master's first and last indexes through a modal progress dialog. When
 * auto-update is checked, a background poller reads on in batches of up to MAX_RECORDS. Both paths
 * append to m_logs, bound to lstInitCmdLogs, and advance m_idxToRead so records are not fetched
 * twice. Each filter combo holds key/name pairs whose first entry is "*" with key -1, and
 * CmbFilterAny_SelectionChanged refreshes the view so InitCmdLogFilter is applied again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Microsoft.Win32;

namespace ECATCfgGUI {
  ///////////////////////////////////////////////////////////////////////////
  /// <summary>
  /// Window with grid of init command logs on a master
  /// </summary>
  partial class OnlineInitCmdLogs : Window {
    /// <summary>
    /// Source of the log status, records and enabled slaves, and of the logger for read errors.
    /// </summary>
    private ECATCfg.ECATMaster m_master;
    /// <summary>
    /// Background polling task; non-null only between StartUpdateTask and StopUpdateTask, like
    /// m_cancToken.
    /// </summary>
    private Task m_updateTask;
    private CancellationTokenSource m_cancToken;
    private ObservableCollection<ECATCfg.ECATInitCmdLog> m_logs;
    /// <summary>
    /// Master index of the next record to fetch; changed by ReadAll after its dialog and by the
    /// poller's progress callback, both on the UI thread.
    /// </summary>
    private uint m_idxToRead;

    /// <summary>
    /// Upper bound on records requested per ReadInitCmdLogs call.
    /// </summary>
    private const byte MAX_RECORDS = 10;

    ///////////////////////////////////////////////////////////////////////////
    public OnlineInitCmdLogs(ECATCfg.ECATMaster master) {
      m_master = master;

      InitializeComponent();

      UpdateControls();

      // Setup InitCmd log list
      m_logs = new ObservableCollection<ECATCfg.ECATInitCmdLog>();
      this.lstInitCmdLogs.ItemsSource = m_logs;
      // The default view consults this filter for each record added and on every refresh.
      CollectionViewSource.GetDefaultView(
        this.lstInitCmdLogs.ItemsSource).Filter = InitCmdLogFilter;

      // Starting at 0 lets ReadAll clamp the index to the master's first record and load the whole
      // backlog.
      m_idxToRead = 0;

      // Index 0 is the "*" entry, which the filter treats as any; the next entry matches records
      // whose slave address is 0, shown as the master.
      cmbFilterSlave.Items.Add(new KeyValuePair<int, string>(-1, "*"));
      cmbFilterSlave.Items.Add(new KeyValuePair<int, string>(0, "Master"));
      cmbFilterSlave.SelectedIndex = 0;
      // Read the list of slaves
      foreach (var slave in master.GetAllEnabledSlaves(true)) {
        // Each enabled slave is keyed by its physical address, the value compared with
        // SlavePhyAddress in the filter.
        cmbFilterSlave.Items.Add(new KeyValuePair<int, string>(slave.PhysAddr, slave.Name));
      }

      cmbFilterResult.Items.Add(new KeyValuePair<int, string>(-1, "*"));
      cmbFilterResult.SelectedIndex = 0;
      // Read the list of results
      var results = (ECATCfg.ECATInitCmdResult[])Enum.GetValues(typeof(ECATCfg.ECATInitCmdResult));
      // GetValues and GetNames return the members in the same order, so entry i pairs each value
      // with its own name.
      var resultsNames = Enum.GetNames(typeof(ECATCfg.ECATInitCmdResult));
      for (int i = 0; i < results.Length; ++i) {
        // Result codes are keyed by their byte value widened to int, matching the (byte) cast of
        // log.Result in the filter.
        cmbFilterResult.Items.Add(new KeyValuePair<int, string>((byte)results[i], resultsNames[i]));
      }

      cmbFilterTrans.Items.Add(new KeyValuePair<int, string>(-1, "*"));
      cmbFilterTrans.SelectedIndex = 0;
      // Read the list of transitions
      var transitionCodes = (ENIFile.TransitionType[])Enum.GetValues(typeof(ENIFile.TransitionType));
      var transitionNames = Enum.GetNames(typeof(ENIFile.TransitionType));
      for (int i = 0; i < transitionCodes.Length; ++i) {
        // Transitions are keyed by their int value, matching the cast used in the filter.
        cmbFilterTrans.Items.Add(new KeyValuePair<int, string>((int)transitionCodes[i], transitionNames[i]));
      }

      cmbFilterType.Items.Add(new KeyValuePair<int, string>(-1, "*"));
      cmbFilterType.SelectedIndex = 0;
      // Read the list of command types
      var types = (ECATCfg.ECATInitCmdType[])Enum.GetValues(typeof(ECATCfg.ECATInitCmdType));
      var typesNames = Enum.GetNames(typeof(ECATCfg.ECATInitCmdType));
      for (int i = 0; i < types.Length; ++i) {
        // Command types are keyed by their byte value, as the filter compares them.
        cmbFilterType.Items.Add(new KeyValuePair<int, string>((byte)types[i], typesNames[i]));
      }

      // Start here
      ReadAll();
    }

    ///////////////////////////////////////////////////////////////////////////
    private bool InitCmdLogFilter(object item) {
      // Each of the four tests applies only when its combo is past index 0; a record passes when
      // every active test matches. Example: slave set to Master and result left on "*" keeps only
      // records with SlavePhyAddress 0, whatever their result.
      var log = (ECATCfg.ECATInitCmdLog)item;
      // The cast requires SelectedValue to be an int key.
      if (cmbFilterSlave.SelectedIndex > 0 && log.SlavePhyAddress != (int)cmbFilterSlave.SelectedValue) {
        return false;
      }
      if (cmbFilterResult.SelectedIndex > 0 && (byte)log.Result != (int)cmbFilterResult.SelectedValue) {
        return false;
      }
      if (cmbFilterTrans.SelectedIndex > 0 && (int)log.Transition != (int)cmbFilterTrans.SelectedValue) {
        return false;
      }
      if (cmbFilterType.SelectedIndex > 0 && (byte)log.Type != (int)cmbFilterType.SelectedValue) {
        return false;
      }
      return true;
    }

    ///////////////////////////////////////////////////////////////////////////
    private void Refresh() {
      // Re-applies InitCmdLogFilter to every record in the view.
      CollectionViewSource.GetDefaultView(this.lstInitCmdLogs.ItemsSource).Refresh();
    }

    ///////////////////////////////////////////////////////////////////////////
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
      // Stops the poller first so its loop does not keep reading from the master after the window
      // closes.
      StopUpdateTask();
      base.OnClosing(e);
    }

    ///////////////////////////////////////////////////////////////////////////
    private void ReadAll() {
      uint firstIdx, lastIdx;
      var logger = m_master.Project.Factory.Logger;
      try {
        // Gives the master's range of record indexes; lastIdx acts as an exclusive end for the
        // read loop.
        m_master.GetInitCmdLogStatus(out firstIdx, out lastIdx);
      } catch (ECATCfg.ECATException ex) {
        string msg = string.Format("{0} ({1})", ex.Message, ex.Code);
        logger.PrintMessage("ERROR reading GetInitCmdLogStatus : " + msg, ECATCfg.enuLogLevels.LEV_ERROR);
        return;
      }
      // If required index is out of range, start from the first index
      if (m_idxToRead < firstIdx || m_idxToRead > lastIdx) {
        // Example: first 40, last 65 and a stored index of 0 give a start of 40 and 25 records,
        // read in batches at 40, 50 and 60.
        m_idxToRead = firstIdx;
      }
      // Cannot underflow, because the clamp above keeps m_idxToRead at most lastIdx.
      uint val = lastIdx - m_idxToRead;
      if (val == 0) {
        return;
      }

      var dlg = new ProgressDlg("Reading InitCmd logs...");
      ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
      var cancToken = dlg.CancToken;
      var progress = dlg.Progress;
      // read all
      var allLogs = new List<ECATCfg.ECATInitCmdLog>((int)val);
      uint curIdxToRead = m_idxToRead;
      // Progress is reported as the absolute index reached, within the dialog's range from the
      // start index to lastIdx.
      dlg.SetSingleAction(curIdxToRead, lastIdx, delegate () {
        while (curIdxToRead < lastIdx) {
          ECATCfg.ECATInitCmdLog[] logs;
          try {
            logs = m_master.ReadInitCmdLogs(curIdxToRead, MAX_RECORDS);
          } catch (ECATCfg.ECATException ex) {
            logger.PrintMessage("ERROR reading at " + curIdxToRead + " : " + ex.Message, ECATCfg.enuLogLevels.LEV_ERROR);
            throw new Exception("can not read");
          }
          // An empty batch counts as failure so the loop cannot keep retrying one index.
          if (logs.Length == 0) {
            logger.PrintMessage("No logs returned reading at " + curIdxToRead, ECATCfg.enuLogLevels.LEV_ERROR);
            throw new Exception("can not read");
          }
          foreach (var log in logs) {
            allLogs.Add(log);
          }
          // Next iteration
          curIdxToRead += (uint)logs.Length;
          progress.Report((double)curIdxToRead);
          // Check if task was cancelled
          cancToken.ThrowIfCancellationRequested();
        }
      });
      // After the modal dialog returns, the records gathered so far are kept, even after a cancel
      // or error, and the index moves by their count.
      dlg.ShowDialog();

      // Add logs at the end of list
      m_idxToRead += (uint)allLogs.Count;
      foreach (var log in allLogs) {
        m_logs.Add(log);
      }
      // Selects and scrolls to the last record so the newest entries are visible.
      this.lstInitCmdLogs.Items.MoveCurrentToLast();
      this.lstInitCmdLogs.ScrollIntoView(this.lstInitCmdLogs.Items.CurrentItem);
    }

    ///////////////////////////////////////////////////////////////////////////
    private void chkAutoUpdate_Checked(object sender, RoutedEventArgs e) {
      StartUpdateTask();
      UpdateControls();
    }

    ///////////////////////////////////////////////////////////////////////////
    private void chkAutoUpdate_Unchecked(object sender, RoutedEventArgs e) {
      StopUpdateTask();
      UpdateControls();
    }

    ///////////////////////////////////////////////////////////////////////////
    private bool IsAutoUpdate() {
      // IsChecked is nullable; an indeterminate state counts as not auto-updating.
      bool val = this.chkAutoUpdate.IsChecked == true;
      return val;
    }

    ///////////////////////////////////////////////////////////////////////////
    private void UpdateControls() {
      bool isAutoUpdate = IsAutoUpdate();
      // Update Now button is enabled only if auto-update is NOT selected
      this.butUpdate.IsEnabled = !isAutoUpdate;
    }

    ///////////////////////////////////////////////////////////////////////////
    private void butUpdate_Click(object sender, RoutedEventArgs e) {
      // one-shot read
      ReadAll();
    }

    ///////////////////////////////////////////////////////////////////////////
    private void StartUpdateTask() {
      // A new source for each start; StopUpdateTask disposes the previous one.
      m_cancToken = new CancellationTokenSource();
      var cancToken = m_cancToken.Token;
      var logger = m_master.Project.Factory.Logger;

      // Created on the UI thread, so this callback runs there. It is the only writer of m_logs and
      // m_idxToRead while polling; the loop reads on from its own copy of the index.
      uint idxToRead = m_idxToRead;
      IProgress<ECATCfg.ECATInitCmdLog[]> progress = new Progress<ECATCfg.ECATInitCmdLog[]>((logs) => {
        // Several logs may come at once
        foreach (var log in logs) {
          m_logs.Add(log);
        }
        m_idxToRead += (uint)logs.Length;
        this.lstInitCmdLogs.Items.MoveCurrentToLast();
        this.lstInitCmdLogs.ScrollIntoView(this.lstInitCmdLogs.Items.CurrentItem);
      });

      m_updateTask = Task.Run(() => {
        while (cancToken.IsCancellationRequested == false) {
          // Idle interval used when nothing new arrived or a read failed.
          int delay = 500;
          try {
            var logs = m_master.ReadInitCmdLogs(idxToRead, MAX_RECORDS);
            if (logs.Length > 0) {
              // The local index advances before the batch is posted, so the next read does not
              // wait on the UI callback.
              idxToRead += (uint)logs.Length;
              // Report does not block; the batch is posted to the UI thread, where it is appended
              // and filtered by the view.
              progress.Report(logs);
              // If some logs were read, try to read next log as soon as possible
              delay = 10;
            }
          } catch (ECATCfg.ECATException ex) {
            string msg = string.Format("{0} ({1})", ex.Message, ex.Code);
            logger.PrintMessage("ERROR reading : " + msg, ECATCfg.enuLogLevels.LEV_ERROR);
            // After error, we proceed with delay before next read
          }
          // Wakes as soon as cancellation is signalled, so stopping does not wait out a 500 ms
          // pause.
          cancToken.WaitHandle.WaitOne(delay);
        }
      });

    }

    ///////////////////////////////////////////////////////////////////////////
    private void StopUpdateTask() {
      // The guard makes the call do nothing when polling never started, as on closing with
      // auto-update off.
      if (m_updateTask != null) {
        System.Diagnostics.Trace.Assert(m_cancToken != null);
        m_cancToken.Cancel();
        // Waits for the loop to exit before the source is disposed, since the loop still waits on
        // its WaitHandle.
        m_updateTask.Wait();
        m_cancToken.Dispose();
        m_updateTask = null;
        m_cancToken = null;
      }
    }

    ///////////////////////////////////////////////////////////////////////////
    private void CmbFilterAny_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      // update list
      Refresh();
    }

    ///////////////////////////////////////////////////////////////////////////
    private void butSave_Click(object sender, RoutedEventArgs e) {
      var dlg = new SaveFileDialog();
      dlg.DefaultExt = ".TSV";
      dlg.Filter = "Tab-separated value files (*.TSV)|*.TSV|All files (*.*)|*.*";
      var result = dlg.ShowDialog();
      if (result == true) {
        using (var writer = new System.IO.StreamWriter(dlg.FileName)) {
          // TSV
          foreach (var log in m_logs) {
            // Writes every record in m_logs, including those the filter hides, one ToTSVString
            // line each.
            writer.WriteLine(log.ToTSVString());
          }
        }
      }
    }

  }
}
