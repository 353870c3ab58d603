/*
 * Builds one cyclic EtherCAT frame as an ordered list of commands and mirrors their layout in the
 * process image. AddCmd_Log and AddMboxLRD open logical commands that stay open as CurCmd, so the
 * allocator can keep appending data to them. EndCurCmd closes the open command and moves the
 * shared input/output cursor past its data and working counter. Physical commands from AddCmd_Phys
 * are complete when created and advance the cursor by their whole length at once. CanAdd enforces
 * the frame length limit, and GetENIFrame converts the commands, in insertion order, to ENI cyclic
 * frame records.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace ECATCfg
{
    internal class ENIFrame
    {
        /// <summary>
        /// Upper bound, in bits, for the summed length of all commands in the frame, checked by
        /// CanAdd.
        /// </summary>
        private const uint MAX_FRAME_BITLEN = 11984;
        private readonly ENIFrameAllocator m_allocator;
        public const uint CMD_TAIL_LEN = 16;	/* wkc */
        public const uint CMD_HEADER_LEN = 80;	/* dataHeader */
        private List<ENIFrameCmd> m_cmdList = new List<ENIFrameCmd>();
        /// <summary>
        /// Open logical command that further data is appended to; null when none is open.
        /// </summary>
        private ENIFrameCmd_Log m_curCmd;
        public ENIFrame(ENIFrameAllocator allocator)
        {
            m_allocator = allocator;
        }
        /// <summary>
        /// Bits one command takes in the frame: the 80-bit header, the data rounded by
        /// Utils.RoundBitAtNextByte, and the 16-bit tail.
        /// </summary>
        private uint GetTotalCmdBitLength(uint bitlen)
        {
            return CMD_HEADER_LEN + 
            Utils.RoundBitAtNextByte(bitlen) + CMD_TAIL_LEN;
        }
        /// <summary>
        /// Sums every command except the last at its stored length. If the open command has the
        /// same type, the last command grows by bitlen, because the data would be appended to it;
        /// otherwise the last command and a new one of bitlen are counted separately. An empty
        /// frame accepts any length.
        /// </summary>
        public bool CanAdd(ECATCmd cmd, uint bitlen)
        {
            if (m_cmdList.Count == 0)
                return true;
            uint totalCmdLen = 0;
            for (int i = 0; i < m_cmdList.Count - 1; ++i)
                totalCmdLen += GetTotalCmdBitLength(m_cmdList[i].BitLength);
            if (m_curCmd != null && m_curCmd.Cmd == cmd)
                totalCmdLen += GetTotalCmdBitLength(m_curCmd.BitLength + bitlen);
            else
            {
                totalCmdLen += GetTotalCmdBitLength(m_cmdList[m_cmdList.Count - 1].BitLength);
                totalCmdLen += GetTotalCmdBitLength(bitlen);
            }
            // Example: an open LRD holding 100 bits with 40 more requested for LRD gives 80 +
            // rounded(140) + 16 bits, well within the limit.
            return totalCmdLen <= MAX_FRAME_BITLEN;
        }
        public ENIFrameCmd AddCmd_Log(ECATCmd cmd, ref uint startBitProcImg, uint startLogAddress, string comment)
        {
            if (cmd == ECATCmd.LRW)
                m_curCmd = new ENIFrameCmd_LRW(startBitProcImg, "LRW " + comment, true, startLogAddress);
            else if (cmd == ECATCmd.LRD || cmd == ECATCmd.LWR)
                m_curCmd = new ENIFrameCmd_Log(startBitProcImg, cmd, cmd.ToString() + " " + comment, true, startLogAddress);
            else Trace.Fail("Invalid command specified, must be logical: " + cmd.ToString());
            m_cmdList.Add(m_curCmd);
            // Only the header is reserved here; the caller's allocations advance the cursor over
            // the data, and EndCurCmd adds the tail.
            startBitProcImg += CMD_HEADER_LEN;
            return m_curCmd;
        }

		public ENIFrameCmd AddCmd_Phys(ECATCmd cmd, ref uint startBitProcImg, ushort adp, ushort ado, uint byteLen, string comment)
        {
            if (ENIFrameCmd.IsLogicalCmd(cmd))
                Trace.Fail("Invalid command specified, must be physical: " + cmd.ToString());
            ENIFrameCmd curCmd = new ENIFrameCmd_Phys(startBitProcImg, cmd, cmd.ToString() + " " + comment, false, adp, ado, byteLen);
            m_cmdList.Add(curCmd);
            // The physical data length is known up front, so header, data and tail are reserved at
            // once; m_curCmd is left unchanged.
            startBitProcImg += CMD_HEADER_LEN + Utils.ByteToBit(byteLen) + CMD_TAIL_LEN;
            return curCmd;
        }
        public void EndCurCmd()
        {
            if (m_curCmd == null)
                return;
            // align input/output at the end of the frame
            uint pos = m_allocator.AlignRWAddresses(this);
            // After aligning, the position is rounded to a whole byte and moved past the 16-bit
            // working counter; both allocator cursors are then set to it, so the next command
            // starts after this one in both directions.
            pos = Utils.RoundBitAtNextByte(pos);
            pos += CMD_TAIL_LEN;
            m_allocator.SetProcImg(pos);
            // Clearing the open command forces the next logical allocation to open a new command.
            m_curCmd = null;
        }

        // for LRW command align the input/output variable allocation
        public void AlignRWAddresses()
        {
            // Only an open LRW has its own fmmu sections to align; other commands are left alone.
            if (m_curCmd != null && m_curCmd is ENIFrameCmd_LRW)
                ((ENIFrameCmd_LRW)m_curCmd).AlignRWAddressess();
        }
        public ENIFile.EtherCATConfigConfigCyclicFrame GetENIFrame()
        {
            List<ENIFile.EtherCATConfigConfigCyclicFrameCmd> eniCmdList = new List<ENIFile.EtherCATConfigConfigCyclicFrameCmd>();
            foreach (ENIFrameCmd cmd in m_cmdList)
                eniCmdList.Add(cmd.GetENIFrameCmd());
            
			ENIFile.EtherCATConfigConfigCyclicFrame eniFrame = new ENIFile.EtherCATConfigConfigCyclicFrame();
			eniFrame.Cmd = eniCmdList.ToArray();
			
            return eniFrame;
        }
        // start a new synchronization unit: skip the rest of the frame
        public void StartNewSyncUnit(ECATSyncUnit syncUnit)
        {
            // Dropping the open command makes the next allocation open a fresh command instead of
            // appending across sync units.
            m_curCmd = null;
        }
        // opens the LRD reading the mailbox states of all slaves
        // its working counter is not checked: the slaves' sections are added without counting
        public void AddMboxLRD(uint startLogAddress, ref uint startBitProcImg)
        {
            m_curCmd = new ENIFrameCmd_Log(startBitProcImg, ECATCmd.LRD, "LRD mailbox state", false, startLogAddress);
            m_curCmd.SetENICmdStates(new ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] { ENIFile.EtherCATConfigConfigCyclicFrameCmdState.OK });
            m_cmdList.Add(m_curCmd);
            startBitProcImg += CMD_HEADER_LEN;
        }
        /// <summary>
        /// Null whenever no logical command is open.
        /// </summary>
        public ENIFrameCmd_Log CurCmd
        {
            get 
            {
                return m_curCmd;
            }
        }
        public int NumCmds
        {
            get
            {
                return m_cmdList.Count;
            }
        }
    }
}
