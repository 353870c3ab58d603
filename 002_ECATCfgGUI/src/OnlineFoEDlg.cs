/*
 * Sends a file to a slave over FoE and shows its progress. A non-zero FoE handle from the master
 * marks a transfer in progress. The same button starts a transfer or aborts it, and UpdateUI locks
 * the inputs while it runs. A background task polls the master every 500 ms and posts state and
 * byte count to the UI thread, which ends the transfer on Done or Error. Every stop path cancels
 * and waits for the polling task before releasing the handle.
 */
using ECATCfg;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ECATCfgGUI {
    /// <summary>
    /// Interaction logic for OnlineFoEDlg.xaml
    /// </summary>
    partial class OnlineFoEDlg : Window {

        private ECATSlave m_slave;
        /// <summary>
        /// Zero means no transfer; InProgress and UpdateUI rely on this.
        /// </summary>
        private UInt64 m_foeHandle;

        private Task m_updateTask;
        private CancellationTokenSource m_cancToken;

        public OnlineFoEDlg(ECATSlave slave) {
            InitializeComponent();
            m_slave = slave;
        }

        /// <summary>
        /// The poller is stopped and awaited first, so it is no longer running when the handle is
        /// released.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            StopUpdateTask();
            StopFoE();
            base.OnClosing(e);
        }

        /// <summary>
        /// Does nothing when idle. The handle is cleared only if StopFoEDownload succeeds; on
        /// failure the error is logged and the handle is kept.
        /// </summary>
        private void StopFoE() {
            if (this.InProgress()) {
                ECATMaster master = m_slave.Master;
                ILogger log = master.Project.Factory.Logger;
                try {
                    master.StopFoEDownload(m_foeHandle);
                    m_foeHandle = 0;
                }
                catch (ECATException ex) {
                    string strErrMsg = string.Format("{0} ({1})", ex.Message, ex.Code);
                    log.PrintMessage("ERROR in StopFoEDownload: " + strErrMsg, enuLogLevels.LEV_ERROR);
                }
            }
        }

        private void butChoose_Click(object sender, RoutedEventArgs e) {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Multiselect = false;
            dlg.CheckFileExists = true;
            dlg.Filter = "All files (*.*)|*.*";
            bool? dialogResult = dlg.ShowDialog();
            if (dialogResult.HasValue && dialogResult.Value) {
                txtFilename.Text = dlg.FileName;
            }
        }

        private void butDownload_Click(object sender, RoutedEventArgs e) {
            ECATMaster master = m_slave.Master;
            ILogger log = master.Project.Factory.Logger;

            if (!InProgress()) {
                // STARTING...
                // check input
                if (txtFilename.Text.Length == 0 || !File.Exists(txtFilename.Text)) {
                    MessageBox.Show("Please choose a valid file", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                uint password;
                // The password must be a decimal unsigned number; hex text is rejected.
                if (!uint.TryParse(txtPassword.Text, out password)) {
                    MessageBox.Show("Please enter a valid numeric password", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // start downloading
                try {
                    // On failure the error goes only to the log, and the handle stays 0 so the
                    // dialog remains idle.
                    m_foeHandle = master.StartFoEDownload(m_slave.AutoIncrAddr, txtFilename.Text, ECATFoEDirection.Download, password);
                }
                catch (ECATException ex) {
                    string strErrMsg = string.Format("{0} ({1})", ex.Message, ex.Code);
                    log.PrintMessage("ERROR in StartFoEDownload: " + strErrMsg, enuLogLevels.LEV_ERROR);
                    return;
                }

                // update progress bar
                FileInfo fi = new FileInfo(txtFilename.Text);
                // The maximum is the file size in bytes, matching the transferred-byte count the
                // poller reports.
                progressBar.Maximum = fi.Length;

                // start task to monitor
                StartUpdateTask();
            }
            else {
                // STOP downloading
                StopUpdateTask();
                StopFoE();
            }
            // Runs after both starting and aborting, so the button text and inputs follow the new
            // state.
            UpdateUI();
        }

        private void UpdateUI() {
            txtFilename.IsEnabled = !InProgress();
            txtPassword.IsEnabled = !InProgress();
            butChoose.IsEnabled = !InProgress();
            butDownload.Content = InProgress() ? "Abort" : "Download to target";
            // Zeroing both clears the bar for the next transfer.
            if (!InProgress()) {
                progressBar.Value = 0;
                progressBar.Maximum = 0;
            }
        }

        private bool InProgress() {
            return m_foeHandle != 0;
        }

        private void StartUpdateTask() {
            // A fresh source for each transfer; StopUpdateTask disposes it.
            m_cancToken = new CancellationTokenSource();
            CancellationToken cancToken = m_cancToken.Token;

            ECATMaster master = m_slave.Master;
            ILogger log = master.Project.Factory.Logger;

            // called from the UI thread
            IProgress<Tuple<ECATFoEState, uint>> progress = new Progress<Tuple<ECATFoEState, uint>>(value => {
                // The Progress object is created on the UI thread, so this callback runs there and
                // may touch controls and show message boxes.
                ECATFoEState state = value.Item1;

                // show critical message for ERROR or DOWNLOAD_SUCCESS
                if (state == ECATFoEState.Error) {
                    MessageBox.Show("ERROR during FoE operation", "", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (state == ECATFoEState.Done) {
                    MessageBox.Show("FoE operation completed", "", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else {
                    // update progress bar
                    progressBar.Value = value.Item2;
                }

                // end download
                if (state == ECATFoEState.Done || state == ECATFoEState.Error) {
                    // The poller breaks out right after reporting Done or Error, so waiting for it
                    // here returns. Then the handle is released and the controls are reset.
                    StopUpdateTask();
                    StopFoE();
                    UpdateUI();
                }
            });

            // start updating task
            m_updateTask = Task.Run(() => {
                while (!cancToken.IsCancellationRequested) {
                    try {
                        string filename;
                        ECATFoEState state;
                        ECATFoEDirection direction;
                        uint fileSize, bytesToTransfer, extendedErrorCode;
                        ECATMBXError mbxError;
                        // Reads the current state and byte counts. The progress reported below is
                        // fileSize minus bytesToTransfer, e.g. a 1000-byte file with 250 bytes
                        // left gives 750.
                        master.FoEDownloadProgress(
                            m_foeHandle, out filename, out state, out direction,
                            out fileSize, out bytesToTransfer, out extendedErrorCode, out mbxError
                        );

                        // print log message if needed
                        if (state == ECATFoEState.Error)
                            log.PrintMessage("ERROR during FoE operation: " + extendedErrorCode + ", mbxError: " + mbxError, enuLogLevels.LEV_ERROR);

                        // report progress
                        progress.Report(Tuple.Create(state, fileSize - bytesToTransfer));

                        if (state == ECATFoEState.Done || state == ECATFoEState.Error) {
                            // end downloading; the UI thread releases the task and its token in
                            // the callback above
                            break;
                        }

                    }
                    catch (ECATException ex) {
                        // log the error but keep trying until cancelled by the user
                        string strErrMsg = string.Format("{0} ({1})", ex.Message, ex.Code);
                        // Query errors do not end the loop, which keeps polling until cancelled or
                        // until Done or Error is reported.
                        log.PrintMessage("ERROR in FoEDownloadProgress: " + strErrMsg, enuLogLevels.LEV_ERROR);
                    }

                    // sleep for 500ms or cancellation
                    cancToken.WaitHandle.WaitOne(500);
                }
            });
        }

        /// <summary>
        /// Does nothing when no task exists. Cancel must come before Wait, otherwise the loop keeps
        /// polling until the transfer ends. Afterwards both fields are null, so StartUpdateTask can
        /// create new ones.
        /// </summary>
        private void StopUpdateTask() {
            if (m_updateTask != null) {
                System.Diagnostics.Trace.Assert(m_cancToken != null);

                // signal task to cancel
                m_cancToken.Cancel();

                // wait
                m_updateTask.Wait();
                m_cancToken.Dispose();
                m_cancToken = null;
                m_updateTask = null;
            }
        }
    }

}
