using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// An FMMU of a slave (Index is its position in the device description), mapping a sync
	/// manager's data into the logical address space: the process data of the PDOs assigned to
	/// its sync manager, or for a mailbox state FMMU the "mailbox full" status bit of the
	/// MBoxIn sync manager. The logical address is set by the ENI generation.
	/// </summary>
	[ProgId("ECATCfg.ECATFmmu")]
	[Guid("0894C427-3F4D-4CE0-80AB-A6D7CC68022F")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATFmmu
	{
		[DataMember(Name = "Parent")]
		ECATSlave m_parent;

		[DataMember(Name = "Index")]
		int m_index;

		[DataMember(Name = "Type")]
		ECATFmmuType m_type;

		[DataMember(Name = "Sm")]
		ECATSyncManager m_sm;

		[DataMember(Name = "Su")]
		int m_su;

		/// <summary>
		/// Set by the ENI generation; a length of 0 means not allocated.
		/// </summary>
		uint m_startBitAddress;
		uint m_allocBitLen;

		internal ECATFmmu(ECATSlave parent, int index, ECATFmmuType type, ECATSyncManager sm, int su)
		{
			m_parent = parent;
			m_index = index;
			m_type = type;
			m_sm = sm;
			m_su = su;
		}

		public ECATSlave Parent
		{
			get { return m_parent; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public ECATFmmuType Type
		{
			get { return m_type; }
		}

		public ECATSyncManager Sm
		{
			get { return m_sm; }
		}

		/// <summary>
		/// Index of the slave's sync unit the FMMU belongs to.
		/// </summary>
		public int Su
		{
			get { return m_su; }
		}

		/// <summary>
		/// The bits the FMMU maps: 1 for a mailbox state, else the entries of the PDOs assigned
		/// to its sync managers.
		/// </summary>
		public uint BitLength
		{
			get
			{
				if (m_type == ECATFmmuType.MBoxState)
					return 1;
				uint len = 0;
				foreach (ECATSyncManager sm in GetEffectiveSmList())
					len += (uint)m_parent.GetSmBitLength(sm);
				return len;
			}
		}

		public uint StartBitAddress
		{
			get { return m_startBitAddress; }
		}

		internal bool IsAllocated
		{
			get { return m_allocBitLen != 0; }
		}

		internal void SetStartAddress(uint bitAddress, uint bitLen)
		{
			m_startBitAddress = bitAddress;
			m_allocBitLen = bitLen;
		}

		internal List<ECATSyncManager> GetEffectiveSmList()
		{
			List<ECATSyncManager> ret = new List<ECATSyncManager>();
			if (m_sm != null)
				ret.Add(m_sm);
			return ret;
		}

		/// <summary>
		/// The 16 bytes of the FMMU's registers: logical start, length in bytes, logical start
		/// and stop bit, physical start and start bit, type (1 read, 2 write), activation.
		/// </summary>
		internal byte[] GetRegisters()
		{
			uint logStart = m_startBitAddress / 8;
			uint startBit = m_startBitAddress % 8;
			uint byteLen = (startBit + m_allocBitLen + 7) / 8;
			// a mailbox state FMMU reads bit 3 (mailbox full) of the MBoxIn sync manager's status
			uint physStart = (uint)ESCReg.SM0 + (uint)m_sm.Index * 8 + 5;
			byte physBit = 3;
			if (m_type != ECATFmmuType.MBoxState)
			{
				physStart = m_sm.StartAddress;
				physBit = 0;
			}
			return new byte[] { (byte)logStart, (byte)(logStart >> 8), (byte)(logStart >> 16), (byte)(logStart >> 24),
				(byte)byteLen, (byte)(byteLen >> 8), (byte)startBit, (byte)((m_startBitAddress + m_allocBitLen - 1) % 8),
				(byte)physStart, (byte)(physStart >> 8), physBit, (byte)(m_type == ECATFmmuType.Outputs ? 2 : 1), 1, 0, 0, 0 };
		}
	}
}
