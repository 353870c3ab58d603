/*
 * Builds cyclic frame commands for an ENI configuration. Logical commands hand out consecutive bit
 * ranges in the logical address space and count the expected working counter, while the LRW
 * variant keeps separate read and write cursors over the same start address. The physical command
 * carries a fixed address pair and byte length instead. Each subclass supplies its address items
 * and command states to the base class through the overrides.
 */
namespace ECATCfg {
    using System;
    using DBG = System.Diagnostics.Debug;

    internal class ENIFrameCmd_Log : ENIFrameCmd {
        protected uint m_curBitAddress;
        protected readonly uint m_startBitAddress;
        protected ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] m_cmdStates;

        public ENIFrameCmd_Log(uint startProcBitOffs, ECATCmd cmd, string name, bool hasWorkCnt, uint startLogAddress) : base(startProcBitOffs, cmd,name, hasWorkCnt) {
            // Byte address becomes a bit address, so startLogAddress 0x1000 starts the cursor at
            // bit 0x8000.
            m_curBitAddress = startLogAddress*8;
            m_startBitAddress = m_curBitAddress;
            // Default states, replaceable through SetENICmdStates.
            m_cmdStates = new ENIFile.EtherCATConfigConfigCyclicFrameCmdState[]
                    {ENIFile.EtherCATConfigConfigCyclicFrameCmdState.OK,ENIFile.EtherCATConfigConfigCyclicFrameCmdState.AddWkc };
        }

        public override uint BitLength {
            get { return m_curBitAddress - m_startBitAddress; }
        }

        /// <summary>
        /// Returns the cursor before advancing it: from bit 0x8000, AllocData(16) returns 0x8000,
        /// the next call returns 0x8010, and BitLength is then 16. The working counter rises by one
        /// only when both flags are true.
        /// </summary>
        public virtual uint AllocData(uint cmdBitLen, bool isRead, bool doIncrWorkCnt) {
            if(m_hasWorkCnt & doIncrWorkCnt) {
                m_workCnt++;
            }
            uint res = m_curBitAddress;
            m_curBitAddress += cmdBitLen;
            return res;
        }

        public void SetENICmdStates(ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] states) {
            // The array reference is kept as passed and returned unchanged by GetENICmdStates.
            m_cmdStates = states;
        }

        protected override void GetENICmdAddr(ref ENIFile.EtherCATConfigConfigCyclicFrameCmd eniCmd) {
            eniCmd.ItemsElementName= new ENIFile.ItemsChoiceType2[] { ENIFile.ItemsChoiceType2.LogicalMemoryAddress };
            // Only the start address is written, converted from bits back to bytes.
            eniCmd.Items = new int[] { Utils.BitToByte((int)m_startBitAddress) };
        }
        protected override ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] GetENICmdStates() {
            return m_cmdStates;
        }
    }

    internal class ENIFrameCmd_LRW : ENIFrameCmd_Log {
        /// <summary>
        /// The write cursor starts where the read cursor starts, so reads and writes fill the same
        /// logical bytes from the same start.
        /// </summary>
        uint m_curBitAddressW;
        public ENIFrameCmd_LRW(uint startProcBitOffs,string name, bool hasWorkCnt,uint startLogAddress) : base(startProcBitOffs, ECATCmd.LRW, name, hasWorkCnt, startLogAddress) {
            m_curBitAddressW = m_curBitAddress;
        }
        /// <summary>
        /// Reads advance the read cursor and add 1 to the working counter, while writes advance the
        /// write cursor and add 2. An 8-bit read and an 8-bit write from 0x8000 both get 0x8000,
        /// giving BitLength 8 and +3.
        /// </summary>
        public override uint AllocData(uint cmdBitLen,bool isRead,bool doIncrWorkCnt) {
            uint res;
            if(isRead) {
                if(m_hasWorkCnt & doIncrWorkCnt) {
                    m_workCnt += 1;
                }
                res = m_curBitAddress;
                m_curBitAddress += cmdBitLen;
            } else {
                if(m_hasWorkCnt & doIncrWorkCnt) {
                    m_workCnt += 2;
                }
                res = m_curBitAddressW;
                m_curBitAddressW += cmdBitLen;
            }
            return res;

        }

        /// <summary>
        /// With reads at 0x8010 and writes at 0x8020, both cursors move to 0x8020, so later
        /// allocations follow everything used in either direction.
        /// </summary>
        public void AlignRWAddressess() {
            uint newAdd = Math.Max(m_curBitAddress, m_curBitAddressW);
            m_curBitAddress = newAdd;
            m_curBitAddressW = newAdd;
        }

        public override uint BitLength {
            get {
                return Math.Max(m_curBitAddress, m_curBitAddressW) - m_startBitAddress;
            }
        }
    }

    internal class ENIFrameCmd_Phys : ENIFrameCmd {
        private readonly ushort m_adp;
        private readonly ushort m_ado;  
        private readonly uint m_byteLen;

        public ENIFrameCmd_Phys(uint startProcBitOffs, ECATCmd cmd,string name, bool hasWorkCnt, ushort adp, ushort ado, uint byteLen) : base(startProcBitOffs, cmd, name, hasWorkCnt) {
            m_adp = adp;
            m_ado = ado;
            m_byteLen = byteLen;
        }

        public override uint BitLength {
            // Length is fixed at construction, with nothing allocated.
            get { return Utils.ByteToBit(m_byteLen); }
        }
    
        protected override void GetENICmdAddr(ref ENIFile.EtherCATConfigConfigCyclicFrameCmd eniCmd) {
            eniCmd.ItemsElementName = new ENIFile.ItemsChoiceType2[] {
                ENIFile.ItemsChoiceType2.AutoIncrementAddress,ENIFile.ItemsChoiceType2.PositionAddress };
            // Values pair with the element names by index.
            eniCmd.Items = new int[] { m_adp, m_ado };
        }

        // as a logical command: AddWkc only when the working counter is checked
        protected override ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] GetENICmdStates() {
            if(m_hasWorkCnt) {
                return new ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] { ENIFile.EtherCATConfigConfigCyclicFrameCmdState.OK, ENIFile.EtherCATConfigConfigCyclicFrameCmdState.AddWkc };
            }
            return new ENIFile.EtherCATConfigConfigCyclicFrameCmdState[] { ENIFile.EtherCATConfigConfigCyclicFrameCmdState.OK };
        }
    }
}
