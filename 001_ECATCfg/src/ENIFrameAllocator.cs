/*
 * Lays out the cyclic process data: it gives each logical command a logical address, places every
 * fmmu section inside a command, and gives each PDO entry a bit offset in the process image. Two
 * bit cursors, m_procImgInput and m_procImgOutput, track the next free input and output position;
 * ENIFrame moves them through SetProcImg and AlignRWAddresses when commands close. Each task maps
 * to an ENICyclic that starts a new logical address range, and a frame is added whenever CanAdd
 * rejects more data. AllocMailBox, AddDCCommands and AddRawCmds put their commands in the first
 * frame of the first cyclic, creating that cyclic if needed. GetENICyclicList converts all cyclics
 * to ENI records.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace ECATCfg
{
    internal class ENIFrameAllocator
    {
        /// <summary>
        /// Step added to m_nextCmdAddress for each new logical command, 0x800.
        /// </summary>
        private const uint FRAME_ALLOC_OFFSET = 0x8000 >> 4;   // bit offset = Frame logical offset (16-bit) >> 4
        private const uint CYCLIC_ALLOC_START = 0;
        /// <summary>
        /// Each new cyclic moves m_nextCmdAddress to the next multiple of this value (see
        /// AddCyclic).
        /// </summary>
        private const uint CYCLIC_ALLOC_OFFSET = 0x1000000; // bit offset
        private const uint CYCLIC_ALLOC_MASK = 0xff000000; // bit mask to avoid overlap if LWR/BRD command overflow address space
        public const uint FRAME_ALLOC_MBOX = 0x09000000; // bit offset
        /// <summary>
        /// Next free bit of the input and output process image; LRW commands keep both equal.
        /// </summary>
        private uint m_procImgInput = 0;
        private uint m_procImgOutput = 0;
        private const uint PROCIMG_INPUT_STARTOFFSET = 128; // allocate a margin for status
        private const uint PROCIMG_OUTPUT_STARTOFFSET = 128;
        public const uint PROCIMG_FRAME_SIZE = 0x3000;   // input/output allocation frame size
        /// <summary>
        /// Logical address given to the next logical command opened by AllocData.
        /// </summary>
        private uint m_nextCmdAddress = 0;
        private List<ENICyclic> m_cyclicList = new List<ENICyclic>();
        private readonly ECATTask m_defaultTask;
        private readonly bool m_isRedundancyEnabled;
        private readonly UInt16 m_lastAutoIncrAddr;
        public ENIFrameAllocator(ECATTask defaultTask, bool isRedundancyEnabled, UInt16 lastAutoIncrAddr)
        {
            m_procImgInput = 0;
            m_procImgOutput = 0;
            m_nextCmdAddress = 0;
            m_defaultTask = defaultTask;
            m_isRedundancyEnabled = isRedundancyEnabled;
            m_lastAutoIncrAddr = lastAutoIncrAddr;
        }
        public void StartNewProcImgFrame()
        {
            // Both cursors restart together, past a 128-bit margin, at the PROCIMG_FRAME_SIZE
            // boundary that Utils.RoundAtNextBoundary computes from the input cursor.
            m_procImgInput = Utils.RoundAtNextBoundary(m_procImgInput, PROCIMG_FRAME_SIZE) + PROCIMG_INPUT_STARTOFFSET;
            m_procImgOutput = m_procImgInput;
        }
        /// <summary>
        /// Walks allocList in order, tracking the current task, sync unit, command type with
        /// direction, and slave. A change in any of these sets forceNewFrame, which is passed to
        /// AllocData as doIncrWorkCnt; it does not open a frame by itself, because frames are added
        /// only when CanAdd refuses data. Each fmmu section gets a logical address, then the PDO
        /// entries of its active sync managers get process image offsets and are published as
        /// variables.
        /// </summary>
        public void Alloc(List<ENIFrameAllocItem> allocList, List<ENIFile.VariableType> procImgInputs, List<ENIFile.VariableType> procImgOutputs)
        {
            // current cyclic variables
            ECATTask curTask = null;
            ECATSyncUnit curSyncUnit = null;
            ENICyclic curCyclic = null;
            ECATSlave curSlave = null;
            ECATCmd curCmd = (ECATCmd)(-1);
            bool isRead = false;
            // If mailbox, DC or raw commands already created the first cyclic, it is reused when
            // the first item belongs to the same task.
            if (m_cyclicList.Count != 0)
            {
                curCyclic = m_cyclicList[0];
                curTask = curCyclic.Task;
            }
			
			// check no PDO name conflicts
			HashSet<string> usedVarNames = new HashSet<string>();
			
            foreach (ENIFrameAllocItem item in allocList)
            {
                bool forceNewFrame = false;
                // update syncUnit
                if (item.task != curTask)
                {
                    // The previous task's open command is closed before a new cyclic starts, which
                    // also moves to a new logical address range.
                    if (curCyclic != null)
                        curCyclic.CurFrame.EndCurCmd();
                    curCyclic = AddCyclic(item.task);
                    forceNewFrame = true;
                    curTask = item.task;
                }
                if (item.syncUnit != curSyncUnit)
                {
                    // Commands never span sync units: the open command is closed and dropped.
                    curCyclic.CurFrame.EndCurCmd();
                    curCyclic.CurFrame.StartNewSyncUnit(item.syncUnit);
                    forceNewFrame = true;
                    curSyncUnit = item.syncUnit;
                }

                // update own alloc position
                if (item.cmd != curCmd || item.isRead != isRead)
                {
                    forceNewFrame = true;
                    curCmd = item.cmd;
                    isRead = item.isRead;
                }
                if (item.slave != curSlave)
                {
                    // LRW slave alignment
                    if (item.cmd == ECATCmd.LRW)
                        AlignRWAddresses(curCyclic.CurFrame);
                    forceNewFrame = true;
                    curSlave = item.slave;
                }
                // allocate fmmu section: this will generate new frames if needed
                ECATFmmu fmmu = item.fmmu;
                ECATSlave slave = fmmu.Parent;
                uint bitLen = fmmu.BitLength;
                // The fmmu is placed first, which opens a command if needed and so reserves its
                // header; the PDO entries below then take offsets after it from the cursor chosen
                // by item.isRead.
                uint addr = AllocData(item.cmd, bitLen, item.isRead, curCyclic, item.syncUnit.Name, forceNewFrame);
                fmmu.SetStartAddress(addr, bitLen);
                // fmmu section is valid only if a SM is defined
                if (fmmu.Sm != null)
                {
                    List<ECATSyncManager> activeSmList = fmmu.GetEffectiveSmList();
                    Trace.Assert(activeSmList != null);
                    // allocate single TxPDO/RxPDO entries
                    foreach (ECATPDO pdo in slave.GetSortedPDOList())
                    {
                        if (activeSmList.Contains(pdo.Sm))
                            foreach (ECATPDOEntry entry in pdo.PDOEntriesList)
                            {
                                // Padding entries still take bits in the process image but are not
                                // published as variables.
                                entry.ProcBitOffs = AllocPDOEntry((uint)entry.BitLen, item.isRead);
                                if (!entry.IsPadding)
                                {
                                    // add to input or output process image
                                    ENIFile.VariableType varEntry = entry.GetENIVariable();
									string varName = varEntry.Name;
									// validate uniqueness of the process image PDO name
									int varIndex = 1;
									// A repeated name gets the first free numeric suffix: if Foo
									// and Foo_1 are taken, the entry becomes Foo_2.
									while (usedVarNames.Contains (varName)) {
										varName = varEntry.Name + "_" + varIndex.ToString ();
										++varIndex;
									}
									usedVarNames.Add (varName);
									varEntry.Name = varName;
									// entry name in tree view must match PDO name
									entry.FullNameUnique = varName;
                                    // The target list is chosen by PDO direction, Tx to inputs and
                                    // Rx to outputs, not by item.isRead.
                                    if (pdo.Direction == ECATPDODirection.Tx)
                                        procImgInputs.Add(varEntry);
                                    else if (pdo.Direction == ECATPDODirection.Rx)
                                        procImgOutputs.Add(varEntry);
                                }
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the mailbox-state LRD at FRAME_ALLOC_MBOX in the first frame and appends every
        /// mailbox fmmu section to it as read data, without adding to its working counter. The
        /// input cursor is advanced here by each section's length, so EndCurCmd closes the command
        /// after all of them.
        /// </summary>
        public void AllocMailBox(List<ECATFmmu> mailboxAllocList, ECATTask firstTask)
        {
            ENICyclic firstCyclic = null;
            if (m_cyclicList.Count == 0)
                firstCyclic = AddCyclic(firstTask);
            else
                firstCyclic = m_cyclicList[0];
            ENIFrame firstFrame = firstCyclic.FirstFrame;
            // mailbox status always at the beginning of the first frame
            firstFrame.AddMboxLRD(FRAME_ALLOC_MBOX, ref m_procImgInput);
            // assign mailbox start addresses
            foreach (ECATFmmu fmmu in mailboxAllocList)
            {
                uint bitLen = fmmu.BitLength;
                uint addr = firstFrame.CurCmd.AllocData(bitLen, true, false);
                fmmu.SetStartAddress(addr, bitLen);
                m_procImgInput += bitLen;
            }
            // end and align the frame
            firstFrame.EndCurCmd();
        }

        /// <summary>
        /// Adds a frame when the current one cannot take cmdBitLen more bits. It then makes sure an
        /// open command of the requested type exists, closing any other one and opening a new one
        /// at m_nextCmdAddress. LRD uses the input cursor and LWR the output cursor. LRW uses the
        /// input cursor and sets the output cursor equal, so both directions share one area. Any
        /// other command returns 0 without allocating.
        /// </summary>
        private uint AllocData(ECATCmd cmd, uint cmdBitLen, bool isRead, ENICyclic curCyclic, string syncUnitName, bool doIncrWorkCnt)
        {
           
            if (!curCyclic.CurFrame.CanAdd(cmd, cmdBitLen))
                // start a new frame
                curCyclic.AddFrame();
          
            // check if we have to generate a new command
            ENIFrameCmd_Log curCmd = curCyclic.CurFrame.CurCmd;
            switch (cmd)
            {
                case ECATCmd.LRD:
                    if (curCmd == null || curCmd.Cmd != cmd)
                    {
                        curCyclic.CurFrame.EndCurCmd();
                        curCyclic.CurFrame.AddCmd_Log(cmd, ref m_procImgInput, m_nextCmdAddress, syncUnitName);
                        // Each opened command advances the logical address by 0x800, e.g.
                        // 0x1000000, 0x1000800, 0x1001000 in the first cyclic.
                        m_nextCmdAddress += FRAME_ALLOC_OFFSET;
                    }
                    break;
                case ECATCmd.LWR:
                    if (curCmd == null || curCmd.Cmd != cmd)
                    {
                        curCyclic.CurFrame.EndCurCmd();
                        curCyclic.CurFrame.AddCmd_Log(cmd, ref m_procImgOutput, m_nextCmdAddress, syncUnitName);
                        m_nextCmdAddress += FRAME_ALLOC_OFFSET;
                    }
                    break;
                case ECATCmd.LRW:
                    if (curCmd == null || curCmd.Cmd != cmd)
                    {
                        curCyclic.CurFrame.EndCurCmd();
                        curCyclic.CurFrame.AddCmd_Log(cmd, ref m_procImgInput, m_nextCmdAddress, syncUnitName);
						m_procImgOutput = m_procImgInput;
                        m_nextCmdAddress += FRAME_ALLOC_OFFSET;
                    }
                    break;
				default:
					return 0;	// dummy
            }
            // Read again because a command may have been opened above.
            curCmd = curCyclic.CurFrame.CurCmd;
            // add fmmu section
            return curCmd.AllocData(cmdBitLen, isRead, doIncrWorkCnt);
        }
        /// <summary>
        /// Returns the current cursor and moves it on: an input cursor at 208 with a 16-bit entry
        /// returns 208 and leaves 224.
        /// </summary>
        private uint AllocPDOEntry(uint entryBitLen, bool isRead)
        {
            uint pos = 0;
            if (isRead)
            {
                pos = m_procImgInput;
                m_procImgInput += entryBitLen;
            }
            else
            {
                pos = m_procImgOutput;
                m_procImgOutput += entryBitLen;
            }
            return pos;
        }
        // align input/output addresses: make them coinciding
        public uint AlignRWAddresses(ENIFrame frame)
        {
            // Example: input at 300 and output at 260 both become 300, so data already placed in
            // either direction is not overlapped.
            uint pos = Math.Max(m_procImgInput, m_procImgOutput);
            m_procImgInput = pos;
            m_procImgOutput = pos;
            // for LRW command also align the LRW fmmu sections
            if (frame != null)
                frame.AlignRWAddresses();
            return pos;
        }
        private ENICyclic AddCyclic(ECATTask task)
        {
            ENICyclic curCyclic = new ENICyclic(task, this);
            m_cyclicList.Add(curCyclic);
            // Keeps only the top byte and adds one unit of it: 0x1001800 becomes 0x2000000, and
            // the first cyclic gets 0x1000000.
            m_nextCmdAddress = (m_nextCmdAddress & CYCLIC_ALLOC_MASK) + CYCLIC_ALLOC_OFFSET;
            return curCyclic;
        }

        // add DC commands (NextSync0Pulse and DCSysTime) to the first compatible command (LRW anyway)
        public void AddDCCommands(ECATSlave refClockSlave, ECATTask firstTask)
		{
			ENICyclic firstCyclic = null;
            if (m_cyclicList.Count == 0)
                firstCyclic = AddCyclic(firstTask);
			else
				firstCyclic = m_cyclicList[0];
            ENIFrame firstFrame = firstCyclic.FirstFrame;
            // Both 4-byte physical commands address the reference clock by its auto-increment
            // address, and each advances only the input cursor, by 80 + 32 + 16 = 128 bits.
            ENIFrameCmd syncCmd = firstFrame.AddCmd_Phys(ECATCmd.APRD, ref m_procImgInput, refClockSlave.AutoIncrAddr, (UInt16)ESCReg.StartTimeCyclic, 4, "NextSync0Pulse");
            syncCmd = firstFrame.AddCmd_Phys(ECATCmd.ARMW, ref m_procImgInput, refClockSlave.AutoIncrAddr, (UInt16)ESCReg.DCSysTime, 4, "DCSysTime");
        }
        // add BRD status command
        public void AddStatusBRDCommand(uint totSlaves)
        {
            // With no cyclic there is no frame to hold the command, so nothing is added.
            if (m_cyclicList.Count == 0) return;
            ENIFrame curFrame = m_cyclicList[m_cyclicList.Count - 1].LastFrame;   // the last frame of the last cyclic
            // The open command is closed first so the broadcast follows its data; the expected
            // working counter is totSlaves, and the input cursor grows by 80 + 16 + 16 = 112 bits.
            curFrame.EndCurCmd();
            curFrame.AddCmd_Phys(ECATCmd.BRD, ref m_procImgInput, 0, (UInt16)ESCReg.ALStatus, sizeof(UInt16), "ALStatus").IncrWorkCnt(totSlaves);
        }
		
		// commands must be put in the 1-st cyclic task
		public void AddRawCmds(IEnumerable<ECATRawCmd> rawCmdList, ECATTask firstTask, List<ENIFile.VariableType> procImgInputs, List<ENIFile.VariableType> procImgOutputs)
		{
			// Each raw command gets an input and an output variable, both at the bit after the
			// command's header, named by its index in the sequence (RawCmd 0 Data in, RawCmd 0
			// Data out, and so on).
			ENICyclic firstCyclic = null;
            if (m_cyclicList.Count == 0)
                firstCyclic = AddCyclic(firstTask);
			else
				firstCyclic = m_cyclicList[0];
            ENIFrame firstFrame = firstCyclic.FirstFrame;
            int cmdIndex = 0;
 			foreach (ECATRawCmd rawCmd in rawCmdList)
			{
				// add raw cmd process image
				uint rawCmdProcImg = m_procImgInput + ENIFrame.CMD_HEADER_LEN;
				ENIFile.VariableType var = new ENIFile.VariableType();
				var.Name = string.Format("RawCmd {0} Data in", cmdIndex);
				var.Comment = rawCmd.Comment;
				var.DataType = rawCmd.DataType;
				var.BitSize = rawCmd.BitLen;
				var.BitOffs = (int)rawCmdProcImg;
				procImgInputs.Add (var);
				var = new ENIFile.VariableType();
				var.Name = string.Format("RawCmd {0} Data out", cmdIndex);
				var.Comment = rawCmd.Comment;
				var.DataType = rawCmd.DataType;
				var.BitSize = rawCmd.BitLen;
				var.BitOffs = (int)rawCmdProcImg;
				procImgOutputs.Add (var);
				// add registers/SII
				if (ENIFrameCmd.IsLogicalCmd(rawCmd.Cmd))
				{
					// A logical raw command reserves its header through AddCmd_Log and its data as
					// a read allocation and directly on the input cursor; EndCurCmd then closes it
					// and aligns both cursors past the tail.
					ENIFrameCmd_Log curCmd = (ENIFrameCmd_Log)firstFrame.AddCmd_Log(rawCmd.Cmd, ref m_procImgInput, rawCmd.LogAddress, "raw cmd");
					curCmd.AllocData((uint)rawCmd.BitLen, true, false);	// only read is allowed
					curCmd.IncrWorkCnt(rawCmd.WorkCnt);
					m_procImgInput += (uint)rawCmd.BitLen;
					firstFrame.EndCurCmd();
				}
				else
				{
					// A physical raw command reserves its whole length on the input cursor;
					// AlignRWAddresses then raises the output cursor to match.
					ENIFrameCmd physCmd = firstFrame.AddCmd_Phys(rawCmd.Cmd, ref m_procImgInput, rawCmd.Adp, rawCmd.Ado, (uint)Utils.BitToByte(rawCmd.BitLen), "raw cmd");
					physCmd.IncrWorkCnt(rawCmd.WorkCnt);
					AlignRWAddresses(firstFrame);
				}
				++cmdIndex;
			}
		}
        /// <summary>
        /// One ENI cyclic entry per task, in the order the cyclics were created.
        /// </summary>
        public ENIFile.EtherCATConfigConfigCyclic[] GetENICyclicList(ECATSlave refClockSlave)
        {
            List<ENIFile.EtherCATConfigConfigCyclic> eniList = new List<ENIFile.EtherCATConfigConfigCyclic>();
            foreach (ENICyclic item in m_cyclicList)
                eniList.Add(item.GetENICyclic());
            return eniList.ToArray();
        }
        public ECATTask DefaultTask
        {
            get
            {
                return m_defaultTask;
            }
        }
        public void SetProcImg(uint pos)
        {
            // Called by ENIFrame.EndCurCmd so the next command starts after the closed one in both
            // directions.
            m_procImgInput = m_procImgOutput = pos;
        }
    }
}
