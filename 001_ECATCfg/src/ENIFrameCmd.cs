/*
 * Base for one command of a cyclic frame: it holds the command type, name, process image start
 * offset and an optional working counter, and GetENIFrameCmd turns it into an ENI command record,
 * with subclasses supplying the length, address and states.
 */
using System;

namespace ECATCfg
{
    internal abstract class ENIFrameCmd
    {
        /// <summary>
        /// Expected working counter; written to the ENI only when m_hasWorkCnt is set.
        /// </summary>
        protected UInt32 m_workCnt;
        protected bool m_hasWorkCnt;
        protected readonly UInt32 m_startProcBitOffs;     // bit
        protected readonly ECATCmd m_cmd;
        protected readonly string m_name;
        public abstract UInt32 BitLength
        {
            get;
        }
        protected abstract void GetENICmdAddr(ref ENIFile.EtherCATConfigConfigCyclicFrameCmd eniCmd);
        protected abstract ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] GetENICmdStates();
        /// <summary>
        /// Calls add up and also enable output of Cnt, even for a command created without a working
        /// counter; e.g. calls with 3 and 2 give 5.
        /// </summary>
        public UInt32 IncrWorkCnt(UInt32 n)
        {
            m_hasWorkCnt = true;
            m_workCnt += n;
            return m_workCnt;
        }
        public ECATCmd Cmd
        {
            get
            {
                return m_cmd;
            }
        }
        public ENIFrameCmd(UInt32 startProcBitOffs, ECATCmd cmd, string name, bool hasWorkCnt)
        {
            m_workCnt = 0;
            m_hasWorkCnt = hasWorkCnt;
            m_startProcBitOffs = startProcBitOffs;
            m_cmd = cmd;
            m_name = name;
        }
        public virtual ENIFile.EtherCATConfigConfigCyclicFrameCmd GetENIFrameCmd()
        {
            ENIFile.EtherCATConfigConfigCyclicFrameCmd eniCmd = new ENIFile.EtherCATConfigConfigCyclicFrameCmd();
            eniCmd.State = GetENICmdStates();
            eniCmd.Comment = "cyclic cmd " + m_name;
            eniCmd.Cmd = (int)m_cmd;
            // Item carries the data length in bytes, converted from BitLength.
            eniCmd.Item = (object)Utils.BitToByte((int)BitLength);
            if (m_hasWorkCnt)
            {
                eniCmd.Cnt = (int)m_workCnt;
                eniCmd.CntSpecified = true;
            }
            // Subclasses fill in the address fields before the offsets are set.
            GetENICmdAddr(ref eniCmd);
            // take only start of input/output, because end is arbitrary to match LRW command addresses
            eniCmd.InputOffs = eniCmd.OutputOffs = Utils.BitToByte((int)m_startProcBitOffs);
            return eniCmd;
        }
        /// <summary>
        /// LRD, LWR and LRW are the logical commands; every other type counts as physical.
        /// </summary>
        public static bool IsLogicalCmd(ECATCmd cmd)
        {
            return (cmd == ECATCmd.LRD || cmd == ECATCmd.LWR || cmd == ECATCmd.LRW);
        }
    }
}
