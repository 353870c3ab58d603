/*
 * Shows a master's debug log records in a list and keeps the list up to date. ReadAll is a
 * one-shot read, run at construction and from the update button: it fetches every record between
 * the master's first and last indexes through a modal progress dialog. A background poller,
 * started when auto-update is checked, then reads on from the same position in batches of up to
 * MAX_RECORDS. Both paths append to the observable m_logs bound to lstDebugLogs and advance
 * m_idxToRead, so records are not fetched twice. The poller must be stopped, from the checkbox or
 * on closing, before its task and token are released.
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
using System.Diagnostics;
using Microsoft.Win32;

namespace ECATCfgGUI {
  ///////////////////////////////////////////////////////////////////////////
  /// <summary>
  /// Window with grid of debug logs on a master
  /// </summary>
  partial class OnlineDebugLogs : Window {
    /// <summary>
    /// Source of the log status and records, and of the logger used to report read errors.
    /// </summary>
    private ECATCfg.ECATMaster m_master;
    /// <summary>
    /// Background polling task; non-null only between StartUpdateTask and StopUpdateTask, together
    /// with m_cancToken.
    /// </summary>
    private Task m_updateTask;
    private CancellationTokenSource m_cancToken;
    private ObservableCollection<ECATCfg.ECATDebugLog> m_logs;
    /// <summary>
    /// Master index of the next record to fetch; changed by ReadAll after its dialog returns and by
    /// the poller's progress callback, both on the UI thread.
    /// </summary>
    private uint m_idxToRead;

    /// <summary>
    /// Upper bound on records requested per ReadDebugLogs call, in both ReadAll and the poller.
    /// </summary>
    private const byte MAX_RECORDS = 10;

    ///////////////////////////////////////////////////////////////////////////
    public OnlineDebugLogs(ECATCfg.ECATMaster master) {
      m_master = master;

      InitializeComponent();

      UpdateControls();

      // Setup Debug log list
      m_logs = new ObservableCollection<ECATCfg.ECATDebugLog>();
      this.lstDebugLogs.ItemsSource = m_logs;
      // The filter accepts every item, so the view has the same items in the same order as m_logs,
      // which the find handlers rely on when indexing m_logs with SelectedIndex.
      System.Windows.Data.CollectionViewSource.GetDefaultView(
        this.lstDebugLogs.ItemsSource).Filter = DebugLogFilter;

      // Starting at 0 lets ReadAll clamp the index to the master's first available record and load
      // the whole backlog before polling begins.
      m_idxToRead = 0;
      ReadAll();

      // Start streaming by default
      this.chkAutoUpdate.IsChecked = true; // this will call StartUpdateTask;
    }

    ///////////////////////////////////////////////////////////////////////////
    private bool DebugLogFilter(object item) {
      return true;
    }

    ///////////////////////////////////////////////////////////////////////////
    private void Refesh() {
      // Re-evaluates the default view's filter over all items.
      System.Windows.Data.CollectionViewSource.GetDefaultView(this.lstDebugLogs.ItemsSource).Refresh();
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
        // Gives the range of record indexes held by the master; lastIdx acts as an exclusive end,
        // since reading stops once the index reaches it.
        m_master.GetDebugLogStatus(out firstIdx, out lastIdx);
      } catch (ECATCfg.ECATException ex) {
        string msg = string.Format("{0} ({1})", ex.Message, ex.Code);
        logger.PrintMessage("ERROR reading GetDebugLogStatus : " + msg, ECATCfg.enuLogLevels.LEV_ERROR);
        return;
      }
      // If required index is out of range, start from the first index
      if (m_idxToRead < firstIdx || m_idxToRead > lastIdx) {
        // Example: with first 100 and last 130, a stored index of 0 or 150 restarts at 100, so 30
        // records are read in batches at 100, 110 and 120.
        m_idxToRead = firstIdx;
      }
      // Cannot underflow, because the clamp above ensures m_idxToRead is at most lastIdx.
      uint val = lastIdx - m_idxToRead;
      if (val == 0) {
        return;
      }

      var dlg = new ProgressDlg("Reading Debug logs...");
      ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
      var cancToken = dlg.CancToken;
      var progress = dlg.Progress;
      // read all
      var allLogs = new List<ECATCfg.ECATDebugLog>((int)val);
      uint curIdxToRead = m_idxToRead;
      // The dialog's range runs from the start index to lastIdx and the action reports the
      // absolute index reached, so progress is measured in record indexes.
      dlg.SetSingleAction(curIdxToRead, lastIdx, delegate () {
        while (curIdxToRead < lastIdx) {
          ECATCfg.ECATDebugLog[] logs;
          try {
            logs = m_master.ReadDebugLogs(curIdxToRead, MAX_RECORDS);
          } catch (ECATCfg.ECATException ex) {
            logger.PrintMessage("ERROR reading at " + curIdxToRead + " : " + ex.Message, ECATCfg.enuLogLevels.LEV_ERROR);
            throw new Exception("can not read");
          }
          // An empty batch is treated as failure; otherwise the loop would retry the same index
          // forever.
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
      // Once the modal dialog returns, whatever reached allLogs is appended, so a cancelled or
      // failed read still advances the index by the count actually received.
      dlg.ShowDialog();

      // Add logs at the end of list
      m_idxToRead += (uint)allLogs.Count;
      foreach (var log in allLogs) {
        m_logs.Add(log);
      }
      // Moves to and shows the last record so the newest entries are visible.
      this.lstDebugLogs.Items.MoveCurrentToLast();
      this.lstDebugLogs.ScrollIntoView(this.lstDebugLogs.Items.CurrentItem);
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

      // Progress is created here on the UI thread, so this callback runs on the UI thread. That
      // makes it the only place the poller changes m_logs and m_idxToRead; the loop reads on
      // from its own copy of the index.
      uint idxToRead = m_idxToRead;
      IProgress<ECATCfg.ECATDebugLog[]> progress = new Progress<ECATCfg.ECATDebugLog[]>(logs => {
        // Several logs may come at once
        foreach (var log in logs) {
          m_logs.Add(log);
        }
        m_idxToRead += (uint)logs.Length;

        this.lstDebugLogs.Items.MoveCurrentToLast();
        this.lstDebugLogs.ScrollIntoView(this.lstDebugLogs.Items.CurrentItem);
      });

      m_updateTask = Task.Run(() => {
        while (cancToken.IsCancellationRequested == false) {
          // Idle interval used when nothing new arrived or a read failed.
          int delay = 500;
          try {
            var logs = m_master.ReadDebugLogs(idxToRead, MAX_RECORDS);
            if (logs.Length > 0) {
              // The local index advances before the batch is reported, so the next read does not
              // depend on when the UI callback updates m_idxToRead.
              idxToRead += (uint)logs.Length;
              // Report does not block the loop; the batch is posted to the UI thread to be
              // appended.
              progress.Report(logs);
              // If some logs were read, try to read next log as soon as possible
              delay = 10;
            }
          } catch (ECATCfg.ECATException ex) {
            string msg = string.Format("{0} ({1})", ex.Message, ex.Code);
            logger.PrintMessage("ERROR reading : " + msg, ECATCfg.enuLogLevels.LEV_ERROR);
            // After error, we proceed with delay before next read
          }
          // Sleeps for the delay but wakes at once when cancellation is signalled, so stopping
          // does not wait out a 500 ms pause.
          cancToken.WaitHandle.WaitOne(delay);
        }
      });
    }

    ///////////////////////////////////////////////////////////////////////////
    private void StopUpdateTask() {
      // The guard makes the call do nothing when polling never started, as on closing with
      // auto-update off, or was already stopped.
      if (m_updateTask != null) {
        Trace.Assert(m_cancToken != null);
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
    private void butSave_Click(object sender, RoutedEventArgs e) {
      var dlg = new SaveFileDialog();
      dlg.DefaultExt = ".TSV";
      dlg.Filter = "Tab-separated value files (*.TSV)|*.TSV|All files (*.*)|*.*";
      var result = dlg.ShowDialog();
      if (result == true) {
        using (var writer = new System.IO.StreamWriter(dlg.FileName)) {
          // TSV
          foreach (var log in m_logs) {
            // One line per record in list order: timestamp, mask and text, separated by tabs.
            writer.WriteLine(log.TimestampString + "\t" + log.Mask + "\t" + log.Text);
          }
        }
      }
    }

    ///////////////////////////////////////////////////////////////////////////
    private void butFindNext_Click(object sender, RoutedEventArgs e) {
      // An empty search text does nothing.
      if (this.txtFind.Text == "") return;
      // Searches forward from the item after the selection with a case-sensitive substring match;
      // with nothing selected SelectedIndex is -1, so the search starts at the first record, and
      // it stops at the end without wrapping.
      for (int i = this.lstDebugLogs.SelectedIndex + 1; i < m_logs.Count; ++i) {
        var log = m_logs[i];
        if (log.Text.Contains(this.txtFind.Text)) {
          // found
          this.lstDebugLogs.SelectedItem = log;
          this.lstDebugLogs.ScrollIntoView(log);
          return;
        }
      }
    }

    ///////////////////////////////////////////////////////////////////////////
    private void butFindPrev_Click(object sender, RoutedEventArgs e) {
      if (this.txtFind.Text == "") return;
      // Searches backward from the item before the selection; with nothing selected the start is
      // -2 and nothing is searched.
      for (int i = this.lstDebugLogs.SelectedIndex - 1; i >= 0 ; --i) {
        var log = m_logs[i];
        if (log.Text.Contains(this.txtFind.Text)) {
          // found
          this.lstDebugLogs.SelectedItem = log;
          this.lstDebugLogs.ScrollIntoView(log);
          return;
        }
      }
    }
  }
}
