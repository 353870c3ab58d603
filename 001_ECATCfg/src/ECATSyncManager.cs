using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A sync manager of a slave, from the Sm element of its device description (Index is its
	/// position there). A process data sync manager is as long as the PDOs assigned to it; a
	/// mailbox one has its description's size.
	/// </summary>
	[ProgId("ECATCfg.ECATSyncManager")]
	[Guid("67B14A83-EC52-4677-99E5-7E38C56CF9DD")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATSyncManager
	{
		[DataMember(Name = "Parent")]
		ECATSlave m_parent;

		[DataMember(Name = "Index")]
		int m_index;

		[DataMember(Name = "Type")]
		ECATSyncManType m_type;

		[DataMember(Name = "StartAddress")]
		UInt16 m_startAddress;

		/// <summary>
		/// DefaultSize of the description (else MaxSize, MinSize or 0).
		/// </summary>
		[DataMember(Name = "Length")]
		UInt16 m_length;

		[DataMember(Name = "ControlByte")]
		byte m_controlByte;

		[DataMember(Name = "Enable")]
		byte m_enable;

		internal ECATSyncManager(ECATSlave parent, int index, ESIFile.DeviceTypeSM esiSm)
		{
			m_parent = parent;
			m_index = index;
			Enum.TryParse((esiSm.Value ?? "").Trim(), out m_type);
			m_startAddress = (UInt16)Utils.FromHexDec(esiSm.StartAddress);
			m_length = (UInt16)Utils.FromHexDec(esiSm.DefaultSize ?? esiSm.MaxSize ?? esiSm.MinSize);
			m_controlByte = (byte)Utils.FromHexDec(esiSm.ControlByte);
			m_enable = (byte)Utils.FromHexDec(esiSm.Enable);
		}

		public ECATSlave Parent
		{
			get { return m_parent; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public ECATSyncManType Type
		{
			get { return m_type; }
		}

		public bool IsMailbox
		{
			get { return m_type == ECATSyncManType.MBoxIn || m_type == ECATSyncManType.MBoxOut; }
		}

		public UInt16 StartAddress
		{
			get { return m_startAddress; }
		}

		/// <summary>
		/// Length in bytes.
		/// </summary>
		public UInt16 Length
		{
			get { return IsMailbox ? m_length : (UInt16)Utils.BitToByte(m_parent.GetSmBitLength(this)); }
		}

		public byte ControlByte
		{
			get { return m_controlByte; }
		}

		/// <summary>
		/// The activation byte: a process data sync manager is enabled when it has data.
		/// </summary>
		public byte Enable
		{
			get { return IsMailbox ? m_enable : (byte)((m_enable & ~1) | (Length != 0 ? 1 : 0)); }
		}

		/// <summary>
		/// The 8 bytes of the sync manager's registers (start, length, control byte, status,
		/// activation, PDI control).
		/// </summary>
		internal byte[] GetRegisters()
		{
			return new byte[] { (byte)m_startAddress, (byte)(m_startAddress >> 8), (byte)Length, (byte)(Length >> 8), m_controlByte, 0, Enable, 0 };
		}
	}
}
