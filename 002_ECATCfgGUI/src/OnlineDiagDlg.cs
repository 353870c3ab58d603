/*
 * A WPF window that polls one EtherCAT slave in the background and shows its link, state,
 * error-counter, distributed-clock and emergency diagnostics. The window's constructor builds a
 * SlaveDiag object as the binding source, decides which optional groups to show, checks the server
 * version and then starts the polling task. That task reads three register blocks, an optional SDO
 * value and an optional last emergency into variables captured by a closure, then calls
 * Progress.Report. The Progress callback runs on the UI thread, decodes those buffers and assigns
 * the SlaveDiag and SlavePortDiag properties, which raise change notifications for the bindings.
 * Closing the window cancels the task and waits for it to end, and three buttons write to the
 * slave to reset its counter registers.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Linq;
using ECATCfg;

namespace ECATCfgGUI
{
    //+++++++++++++++++++++++++++++++++++++++++++ Online Diagnostic Dialog +++++++++++++++++++++++++++++++++++++++++++++
    /*================ OnlineDiagDlg =================*/
    /*! \ingroup GUI
     * \class OnlineDiagDlg
     * \brief Dialog to monitor slave diagnostics.
     */
    /*================================================*/
    internal partial class OnlineDiagDlg : Window
    {
        //--------------------------------------- SlavePortDiag -----------------------------------------
        /*================= SlavePortDiag ================*/
        /*! \ingroup GUI
         * \class SlavePortDiag
         * \brief Class to provide online diagnostic of a slave port.
         */
        /*================================================*/
        private class SlavePortDiag : INotifyPropertyChanged
        {
            /// <summary>
            /// Values decoded for one port on each poll: three link-status bits from the DL status
            /// word and four byte-wide error counters.
            /// </summary>
            bool m_PhysLink;
            bool m_Loop;
            bool m_CommStable;
            byte m_LostLinkCnt;
            byte m_InvFrameCnt;
            byte m_RXErrCnt;
            byte m_FwdRXErrCnt;

            /// <summary>
            /// Fixed at construction to the port's index, 0 to 3, as assigned by the SlaveDiag
            /// constructor.
            /// </summary>
            int m_portNum;

            public SlavePortDiag(int portnum)
            {
                m_portNum = portnum;
            }

            public bool PhysLink
            {
                get { return m_PhysLink; }
                set { SetProperty(ref m_PhysLink, value); }
            }

            public bool Loop
            {
                get { return m_Loop; }
                set { SetProperty(ref m_Loop, value); }
            }

            public bool CommStable
            {
                get { return m_CommStable; }
                set { SetProperty(ref m_CommStable, value); }
            }

            public byte LostLinkCnt
            {
                get { return m_LostLinkCnt; }
                set { SetProperty(ref m_LostLinkCnt, value); }
            }

            public byte InvFrameCnt
            {
                get { return m_InvFrameCnt; }
                set { SetProperty(ref m_InvFrameCnt, value); }
            }

            public byte RXErrCnt
            {
                get { return m_RXErrCnt; }
                set { SetProperty(ref m_RXErrCnt, value); }
            }

            public byte FwdRXErrCnt
            {
                get { return m_FwdRXErrCnt; }
                set { SetProperty(ref m_FwdRXErrCnt, value); }
            }

            public int PortNum
            {
                get { return m_portNum; }
            }

            #region INotifyPropertyChanged implementation
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Copies the handler to a local first, so a subscriber removed between the null check
            /// and the call cannot cause a null invocation.
            /// </summary>
            private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
            {
                var changed = PropertyChanged;
                if (changed != null)
                {
                    changed(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Returns false and raises nothing when the value is unchanged under Object.Equals. A
            /// poll that rewrites identical values every 500 ms therefore only notifies the
            /// bindings for values that really changed. CallerMemberName fills in the calling
            /// property's name.
            /// </summary>
            private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
            {
                if (Object.Equals(storage, value))
                    return false;

                storage = value;
                NotifyPropertyChanged(propertyName);
                return true;
            }
            #endregion //INotifyPropertyChanged
        }
        //--------------------------------------- SlaveDiag -----------------------------------------
        /*================= SlaveDiag ================*/
        /*! \ingroup GUI
         * \class SlaveDiag
         * \brief Class to provide online diagnostic of slave.
         */
        /*================================================*/
        private class SlaveDiag : INotifyPropertyChanged
        {
            /// <summary>
            /// Slave-wide values decoded on each poll, plus the four per-port objects and the
            /// last-emergency fields.
            /// </summary>
            ECATSlaveState m_actualState;
            bool m_ErrorInd;
            bool m_DeviceIdent;
            ALStatusCodeValue m_ALStatusCode;

            int m_DCSystemTimeDiff;
            bool m_DCSyncErrorFlag;
            byte m_ECATProcUnitErrCnt;

            /// <summary>
            /// Always four entries, allocated once. The array itself never changes, so Ports raises
            /// no notification; each element raises its own.
            /// </summary>
            SlavePortDiag[] m_ports;

            ushort m_LastEmergencyCode;
            byte m_LastEmergencyReg;
            string m_LastEmergencyData;
            uint m_errorCnt;

            /// <summary>
            /// Creates ports 0 to 3 up front, so the progress callback can index Ports[0] to
            /// Ports[3] without null checks.
            /// </summary>
            public SlaveDiag()
            {
                m_ports = new SlavePortDiag[4];

                for (int i = 0; i < m_ports.Length; i++)
                    m_ports[i] = new SlavePortDiag(i);
            }

            public ECATSlaveState ActualState
            {
                get { return m_actualState; }
                set { SetProperty(ref m_actualState, value); }
            }

            public bool ErrorInd
            {
                get { return m_ErrorInd; }
                set { SetProperty(ref m_ErrorInd, value); }
            }

            public bool DeviceIdent
            {
                get { return m_DeviceIdent; }
                set { SetProperty(ref m_DeviceIdent, value); }
            }

            public ALStatusCodeValue ALStatusCode
            {
                get { return m_ALStatusCode; }
                set { SetProperty(ref m_ALStatusCode, value); }
            }

            public int DCSystemTimeDiff
            {
                get { return m_DCSystemTimeDiff; }
                set { SetProperty(ref m_DCSystemTimeDiff, value); }
            }

            public bool DCSyncErrorFlag
            {
                get { return m_DCSyncErrorFlag; }
                set { SetProperty(ref m_DCSyncErrorFlag, value); }
            }

            public byte ECATProcUnitErrCnt
            {
                get { return m_ECATProcUnitErrCnt; }
                set { SetProperty(ref m_ECATProcUnitErrCnt, value); }
            }

            public SlavePortDiag[] Ports
            {
                get { return m_ports; }
            }

            public ushort LastEmergencyCode
            {
                get { return m_LastEmergencyCode; }
                set { SetProperty(ref m_LastEmergencyCode, value); }
            }

            public byte LastEmergencyReg
            {
                get { return m_LastEmergencyReg; }
                set { SetProperty(ref m_LastEmergencyReg, value); }
            }

            /// <summary>
            /// Holds the emergency data as a text of space-separated elements, built in the
            /// progress callback.
            /// </summary>
            public string LastEmergencyData
            {
                get { return m_LastEmergencyData; }
                set { SetProperty(ref m_LastEmergencyData, value); }
            }
            
            public uint ErrorCnt
            {
                get { return m_errorCnt; }
                set { SetProperty(ref m_errorCnt, value); }
            }

            #region INotifyPropertyChanged implementation
            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
            {
                var changed = PropertyChanged;
                if (changed != null)
                {
                    changed(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Same compare-then-notify rule as in SlavePortDiag: equal values leave storage
            /// untouched and raise no event.
            /// </summary>
            private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
            {
                if (Object.Equals(storage, value))
                    return false;

                storage = value;
                NotifyPropertyChanged(propertyName);
                return true;
            }
            #endregion //INotifyPropertyChanged
        }
        //--------------------------------------- OnlineDiagDlg methods -----------------------------------------
        SlaveDiag m_slaveDiag;

        /// <summary>
        /// Both are created in StartUpdateTask and released and cleared in StopUpdateTask; they are
        /// either both set or both null.
        /// </summary>
        Task m_updateTask;
        CancellationTokenSource m_cancToken;

        ECATSlave m_slave;
        /// <summary>
        /// True only when the slave has DC enabled, supports CoE and has dictionary object 0x1C33
        /// subindex 0x20. It is cleared again in StartUpdateTask when either mailbox sync manager
        /// is missing.
        /// </summary>
        bool m_readDCSyncErrFlag;
        /// <summary>
        /// Set once by CheckServerVersion before polling starts; it is read by both the polling
        /// loop and the progress callback.
        /// </summary>
        bool m_hasGetSlaveLastEmergency;

        static readonly Version s_serverVersion_GetSlaveLastEmergency = new Version(1, 1, 0, 0);

        //===========================
        public OnlineDiagDlg(ECATSlave slave)
        //===========================
        {
            InitializeComponent();
            m_slave = slave;
            
            m_slaveDiag = new SlaveDiag();
            // XAML bindings resolve against m_slaveDiag, so property changes on it or on its ports
            // reach the controls.
            this.DataContext = m_slaveDiag;

            grpDC.Visibility = m_slave.DCEnabled ? Visibility.Visible : Visibility.Collapsed;
            // Decided once here. Because this panel's visibility is set from the value at this
            // point, it is not updated when StartUpdateTask later clears the flag.
            m_readDCSyncErrFlag = m_slave.DCEnabled && m_slave.IsCoESupported && m_slave.FindDictObject(0x1C33, (int)(CoEObjectSubIdx)0x20) != null;
            stkDCSyncError.Visibility = m_readDCSyncErrFlag ? Visibility.Visible : Visibility.Collapsed;

            // Must run before StartUpdateTask, because the polling loop and the callback read
            // m_hasGetSlaveLastEmergency from their first iteration.
            CheckServerVersion();
            StartUpdateTask();
        }

        //===========================
        private void CheckServerVersion()
        //===========================
        {
            // Hides the last-emergency group on older servers, so it never shows fields that will
            // not be filled.
            var serverVer = m_slave.Master.GetServerVersion();
            m_hasGetSlaveLastEmergency = serverVer >= s_serverVersion_GetSlaveLastEmergency;

            grpLastEmergency.Visibility = m_hasGetSlaveLastEmergency ? Visibility.Visible : Visibility.Collapsed;
        }

        //===========================
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        //===========================
        {
            // Stops and waits for the polling task before the base closing logic runs, so no
            // register or SDO access to the slave continues after the window is closing.
            StopUpdateTask();
            base.OnClosing(e);
        }

        //===========================
        private bool HasBit(int i, int nbit)
        //===========================
        {
            // Tests one bit by mask. For example, HasBit(0x0040, 6) is true and HasBit(0x0040, 5)
            // is false.
            return (i & (1 << nbit)) != 0;
        }

        //===========================
        private void StartUpdateTask()
        //===========================
        {
            // A fresh source on each start, because StopUpdateTask disposes the previous one.
            m_cancToken = new CancellationTokenSource();
            var token = m_cancToken.Token;
            var master = m_slave.Master;

            var log = master.Project.Factory.Logger;
            // The arithmetic gives buffer sizes of 38, 20 and 4 bytes. The arrays start
            // zero-filled, so values shown before the first successful read decode as zero or
            // false.
            byte[] regBlock1 = new byte[272+38-272], regBlock2 = new byte[768+20-768], regBlock3 = new byte[2348+4 - 2348];
            byte rawDCSyncErrorFlag = 0;
            // Both variables are captured by the task and by the callback: the task replaces them
            // and the callback reads whatever values were stored last.
            ECATSlave.ECATSlaveEmergency emergency = new ECATSlave.ECATSlaveEmergency();

            // Progress captures the synchronization context of the thread that creates it, which
            // here is the UI thread running the constructor, so this callback can set bound
            // properties directly. Report only posts the callback, so the polling loop never waits
            // for the UI. The reported integer is not used inside.
            IProgress<int> progress = new Progress<int>(value =>
            {
                // regBlock1 is read starting at the DLStatus register, so every field offset in it
                // is its register address minus DLStatus.
                var reg_time = ESCReg.DLStatus;
                // Link bits for ports 0..3 are bits 4..7 of the DLStatus word. For example, port 2
                // uses bit 6.
                m_slaveDiag.Ports[0].PhysLink = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 0+4);
                m_slaveDiag.Ports[1].PhysLink = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 1+4);
                m_slaveDiag.Ports[2].PhysLink = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 2+4);
                m_slaveDiag.Ports[3].PhysLink = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 3+4);

                // Each port has two bits starting at bit 8: the loop bit is 2n+8 and the
                // communication bit is 2n+9. For example, port 1 uses bits 10 and 11.
                m_slaveDiag.Ports[0].Loop = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 0*2+8);
                m_slaveDiag.Ports[1].Loop = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 1*2+8);
                m_slaveDiag.Ports[2].Loop = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 2*2+8);
                m_slaveDiag.Ports[3].Loop = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 3*2+8);

                m_slaveDiag.Ports[0].CommStable = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 0*2+9);
                m_slaveDiag.Ports[1].CommStable = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 1*2+9);
                m_slaveDiag.Ports[2].CommStable = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 2*2+9);
                m_slaveDiag.Ports[3].CommStable = HasBit(BitConverter.ToUInt16(regBlock1, (int)ESCReg.DLStatus - (int)reg_time), 3*2+9);

                // Read at its offset from DLStatus inside the same block, so one register read
                // gives both status words.
                var alstatus = BitConverter.ToUInt16(regBlock1, (int)ESCReg.ALStatus - (int)reg_time);
                // Only the low four bits select the state: 1 is Init, 2 is PreOp, 3 is Boot, 4 is
                // SafeOp and 8 is Op. Any other combination, such as 0x05, shows as Unknown.
                switch (alstatus & 0x0F)
                {
                    case 0x01:
                        m_slaveDiag.ActualState = ECATSlaveState.Init;
                        break;

                    case 0x03:
                        m_slaveDiag.ActualState = ECATSlaveState.Boot;
                        break;

                    case 0x02:
                        m_slaveDiag.ActualState = ECATSlaveState.PreOp;
                        break;

                    case 0x04:
                        m_slaveDiag.ActualState = ECATSlaveState.SafeOp;
                        break;

                    case 0x08:
                        m_slaveDiag.ActualState = ECATSlaveState.Op;
                        break;

                    default:
                        m_slaveDiag.ActualState = ECATSlaveState.Unknown;
                        break;
                }

                // Bit 4 of the same AL status word gives the error indicator and bit 5 gives
                // device identification. Neither bit affects the state decoding above.
                m_slaveDiag.ErrorInd = HasBit(alstatus, 4);
                m_slaveDiag.DeviceIdent = HasBit(alstatus, 5);
                // The raw 16-bit value is cast to the enum without a range check, so unlisted
                // codes pass through as plain numbers.
                m_slaveDiag.ALStatusCode = (ALStatusCodeValue)BitConverter.ToUInt16(regBlock1, (int)ESCReg.ALStatusCode - (int)reg_time);

                var reg_err = ESCReg.RXErrCnt;
                // regBlock2 is read starting at RXErrCnt, so offsets are relative to it and j
                // starts at 0. The counters come in pairs per port: invalid-frame count first,
                // then receive-error count, eight bytes in all.
                int j = (int)ESCReg.RXErrCnt - (int)reg_err;
                m_slaveDiag.Ports[0].InvFrameCnt = regBlock2[j++];
                m_slaveDiag.Ports[0].RXErrCnt = regBlock2[j++];
                m_slaveDiag.Ports[1].InvFrameCnt = regBlock2[j++];
                m_slaveDiag.Ports[1].RXErrCnt = regBlock2[j++];
                m_slaveDiag.Ports[2].InvFrameCnt = regBlock2[j++];
                m_slaveDiag.Ports[2].RXErrCnt = regBlock2[j++];
                m_slaveDiag.Ports[3].InvFrameCnt = regBlock2[j++];
                m_slaveDiag.Ports[3].RXErrCnt = regBlock2[j++];

                // Forwarded receive errors, the processing-unit count and lost links are each
                // located by their own register offset instead of continuing from the previous
                // index.
                j = (int)ESCReg.ForwardedRXErrCnt - (int)reg_err;
                m_slaveDiag.Ports[0].FwdRXErrCnt = regBlock2[j++];
                m_slaveDiag.Ports[1].FwdRXErrCnt = regBlock2[j++];
                m_slaveDiag.Ports[2].FwdRXErrCnt = regBlock2[j++];
                m_slaveDiag.Ports[3].FwdRXErrCnt = regBlock2[j++];
                
                m_slaveDiag.ECATProcUnitErrCnt = regBlock2[(int)ESCReg.ECATProcUnitErrCnt - (int)reg_err];

                j = (int)ESCReg.LostLinkCnt - (int)reg_err;
                m_slaveDiag.Ports[0].LostLinkCnt = regBlock2[j++];
                m_slaveDiag.Ports[1].LostLinkCnt = regBlock2[j++];
                m_slaveDiag.Ports[2].LostLinkCnt = regBlock2[j++];
                m_slaveDiag.Ports[3].LostLinkCnt = regBlock2[j++];
                
                // regBlock3 is only refreshed when DC is enabled. Otherwise it stays zero and the
                // shown difference is 0.
                uint rawDCDiff = BitConverter.ToUInt32(regBlock3, 0);
                // The 32-bit value is decoded as sign and magnitude, not as two's complement. Bit
                // 31 gives the sign and the low 31 bits give the size. For example, 0x80000010
                // gives -16 and 0x00000010 gives 16.
                int sign = HasBit((int)rawDCDiff, 31) ? -1 : +1;
                m_slaveDiag.DCSystemTimeDiff = (int)(rawDCDiff & 0x7FFFFFFF) * sign;
                // Any non-zero byte from the SDO read counts as set. The value stays 0 when the
                // SDO is never read.
                m_slaveDiag.DCSyncErrorFlag = rawDCSyncErrorFlag != 0;

                // Skipped on older servers, so these properties keep their defaults, and their
                // group is hidden anyway.
                if (m_hasGetSlaveLastEmergency)
                {
                    m_slaveDiag.LastEmergencyCode = emergency.code;
                    m_slaveDiag.LastEmergencyReg = emergency.reg;
                    // Joins the elements of emergency.data with single spaces for display.
                    m_slaveDiag.LastEmergencyData = string.Join(" ", emergency.data);
                    m_slaveDiag.ErrorCnt = emergency.errorCnt;
                }
            });

            // The SDO read below needs both mailbox sync managers. If either is missing, the DC
            // sync-error read is turned off instead of failing on every poll.
            var sendSM = m_slave.SyncManagersList.FirstOrDefault(item => item.Type == ECATSyncManType.MBoxOut);
            var recvSM = m_slave.SyncManagersList.FirstOrDefault(item => item.Type == ECATSyncManType.MBoxIn);
            if (sendSM == null || recvSM == null)
                m_readDCSyncErrFlag = false;

            // Runs on a thread-pool thread until cancelled. Each pass reads, reports and then
            // waits, so the display refreshes roughly every 500 ms plus the time the reads take.
            m_updateTask = Task.Run(() =>
            {
                int i = 0;
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        // Each buffer is replaced by a new array only when its read succeeds. A
                        // failed read keeps the previous contents, so the display shows the last
                        // good data. Requested lengths come from the current buffer lengths.
                        regBlock1 = m_slave.ReadReg_Array((ushort)ESCReg.DLStatus, (ushort)regBlock1.Length);
                        regBlock2 = m_slave.ReadReg_Array((ushort)ESCReg.RXErrCnt, (ushort)regBlock2.Length);
                        if (m_slave.DCEnabled)
                        {
                            regBlock3 = m_slave.ReadReg_Array((ushort)ESCReg.DCSysTimeDiff, (ushort)regBlock3.Length);
                        }
                    }
                    catch(ECATException e)
                    {
                        // Register, SDO and emergency reads each have their own try block, so one
                        // failing read is logged and the other reads still run, and Report is
                        // still called.
                        var errMsg = string.Format("{0} ({1})", e.Message, e.Code);
                        log.PrintMessage("ERROR reading reg: " + errMsg, enuLogLevels.LEV_ERROR);
                    }

                    try
                    {
                        if (m_slave.DCEnabled && m_readDCSyncErrFlag)
                        {
                            // Reads object 0x1C33 subindex 0x20 through the slave's mailbox sync
                            // managers, addressed by auto-increment address. The result is
                            // truncated to a byte.
                            rawDCSyncErrorFlag = (byte)master.ReadSDO(m_slave.AutoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, 0x1C33, 0x20, 1);
                        }
                    }
                    catch (ECATException e)
                    {
                        var errMsg = string.Format("{0} ({1})", e.Message, e.Code);
                        log.PrintMessage("ERROR reading SDO: " + errMsg, enuLogLevels.LEV_ERROR);
                    }

                    try
                    {
                        if (m_hasGetSlaveLastEmergency)
                        {
                            // On failure, the previous emergency record is kept and shown again.
                            emergency = m_slave.GetSlaveLastEmergency();
                        }
                    }
                    catch (ECATException e)
                    {
                        var errMsg = string.Format("{0} ({1})", e.Message, e.Code);
                        log.PrintMessage("ERROR reading emergency: " + errMsg, enuLogLevels.LEV_ERROR);
                    }

                    // Posts the refresh to the UI thread. The callback decodes whatever the shared
                    // buffers hold when it runs.
                    progress.Report(i);
                    i++;

                    // Waiting on the token's handle instead of sleeping lets cancellation end the
                    // pause at once, so closing the window is not delayed by up to 500 ms.
                    token.WaitHandle.WaitOne(500);
                }
            });
        }

        //===========================
        private void StopUpdateTask()
        //===========================
        {
            // Does nothing when no task is running, so calling it twice is harmless.
            if(m_updateTask != null)
            {
                Trace.Assert(m_cancToken != null);
                m_cancToken.Cancel();
                // Blocks the closing thread until the current pass finishes, including any
                // register or SDO read still in progress. Only after this are the token source and
                // task cleared.
                m_updateTask.Wait();

                m_cancToken.Dispose();
                m_cancToken = null;
                m_updateTask = null;
            }
        }

        //===========================
        private void butECATProcUnitErrCnt_Reset_Click(object sender, RoutedEventArgs e)
        //===========================
        {
            try
            {
                // The next poll rereads regBlock2, so the reset counter appears within one cycle.
                // A write error is shown to the user in a modal message box instead of being
                // logged.
                m_slave.WriteReg((ushort)ESCReg.ECATProcUnitErrCnt, 0x01, 0);
            }
            catch (ECATException ex)
            {
                var errMsg = string.Format("{0} ({1})", ex.Message, ex.Code);
                MessageBox.Show("ERROR writing: " + errMsg, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //===========================
        private void butLostLink_Reset_Click(object sender, RoutedEventArgs e)
        //===========================
        {
            try
            {
                // Same pattern for the lost-link counters. Their new values show up at their
                // offset in regBlock2 on the next poll.
                m_slave.WriteReg((ushort)ESCReg.LostLinkCnt, 0x01, 0);
            }
            catch (ECATException ex)
            {
                var errMsg = string.Format("{0} ({1})", ex.Message, ex.Code);
                MessageBox.Show("ERROR writing: " + errMsg, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //===========================
        private void butRXErrCnt_Reset_Click(object sender, RoutedEventArgs e)
        //===========================
        {
            try
            {
                // Resets through the RXErrCnt register, the same address that regBlock2 is read
                // from. A failure is reported in a message box and leaves the polling unaffected.
                m_slave.WriteReg((ushort)ESCReg.RXErrCnt, 0x01, 0);
            }
            catch (ECATException ex)
            {
                var errMsg = string.Format("{0} ({1})", ex.Message, ex.Code);
                MessageBox.Show("ERROR writing: " + errMsg, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
