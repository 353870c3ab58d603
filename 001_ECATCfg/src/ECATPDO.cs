using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A process data object of a slave, from an RxPdo (outputs) or TxPdo (inputs) of its device
	/// description or of a module in one of its slots. Sm is the sync manager it is assigned to,
	/// null when it is not in the process data.
	/// </summary>
	[ProgId("ECATCfg.ECATPDO")]
	[Guid("F7BED9F5-A94F-41AD-9122-D1A4C94CBB47")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATPDO
	{
		[DataMember(Name = "Parent")]
		ECATSlave m_parent;

		[DataMember(Name = "Index")]
		int m_index;

		[DataMember(Name = "Name")]
		string m_name;

		[DataMember(Name = "Direction")]
		ECATPDODirection m_direction;

		[DataMember(Name = "Sm")]
		ECATSyncManager m_sm;

		/// <summary>
		/// The sync manager the description assigns the PDO to, -1 for none.
		/// </summary>
		[DataMember(Name = "DefaultSm")]
		int m_defaultSm;

		[DataMember(Name = "Fixed")]
		bool m_fixed;

		[DataMember(Name = "Mandatory")]
		bool m_mandatory;

		[DataMember(Name = "Excludes")]
		List<int> m_excludes = new List<int>();

		/// <summary>
		/// SlaveSlotIdx of the slot whose module brought the PDO, -1 for the device's own.
		/// </summary>
		[DataMember(Name = "SlotIdx")]
		int m_slotIdx;

		[DataMember(Name = "PDOEntriesList")]
		List<ECATPDOEntry> m_PDOEntriesList = new List<ECATPDOEntry>();

		/// <summary>
		/// A PDO of the description; for a module's PDO, slot gives the indexes that depend on
		/// the slot (PDO and excluded PDOs by the slot's PDO increments, entries by its index
		/// increments).
		/// </summary>
		internal ECATPDO(ECATSlave parent, ESIFile.PdoType esiPdo, ECATPDODirection direction, ECATSlot slot)
		{
			m_parent = parent;
			m_direction = direction;
			m_index = SlotIndex(esiPdo.Index.Value, esiPdo.Index.DependOnSlot, esiPdo.Index.DependOnSlotGroup, slot, true);
			m_name = esiPdo.Name.GetLang(LCID.Eng);
			m_defaultSm = esiPdo.SmSpecified ? esiPdo.Sm : -1;
			m_fixed = esiPdo.FixedSpecified && esiPdo.Fixed;
			m_mandatory = esiPdo.MandatorySpecified && esiPdo.Mandatory;
			m_slotIdx = (slot != null) ? slot.SlaveSlotIdx : -1;
			if (esiPdo.Exclude != null)
				foreach (ESIFile.PdoTypeExclude excl in esiPdo.Exclude)
					m_excludes.Add(SlotIndex(excl.Value, excl.DependOnSlot, excl.DependOnSlotGroup, slot, true));
			if (esiPdo.Entry != null)
				foreach (ESIFile.PdoTypeEntry esiEntry in esiPdo.Entry)
					m_PDOEntriesList.Add(new ECATPDOEntry(this, esiEntry, slot));
		}

		private ECATPDO(ECATSlave parent, ECATPDO src)
		{
			m_parent = parent;
			m_index = src.m_index;
			m_name = src.m_name;
			m_direction = src.m_direction;
			m_sm = (src.m_sm != null) ? parent.GetSyncManager(src.m_sm.Index) : null;
			m_defaultSm = src.m_defaultSm;
			m_fixed = src.m_fixed;
			m_mandatory = src.m_mandatory;
			m_excludes = new List<int>(src.m_excludes);
			m_slotIdx = src.m_slotIdx;
			foreach (ECATPDOEntry entry in src.m_PDOEntriesList)
				m_PDOEntriesList.Add(entry.Clone(this));
		}

		internal ECATPDO Clone(ECATSlave parent)
		{
			return new ECATPDO(parent, this);
		}

		/// <summary>
		/// An index of the description, moved by the slot's increments where it depends on the
		/// slot or the slot group.
		/// </summary>
		internal static int SlotIndex(string value, bool dependOnSlot, bool dependOnSlotGroup, ECATSlot slot, bool isPdoIndex)
		{
			int idx = Utils.FromHexDec(value);
			if (slot != null && dependOnSlot)
				idx += slot.SlaveSlotIdx * (isPdoIndex ? slot.SlotPdoIncrement : slot.SlotIndexIncrement);
			if (slot != null && dependOnSlotGroup && slot.SlotGroup != -1)
				idx += slot.SlotGroup * (isPdoIndex ? slot.SlotGroupPdoIncrement : slot.SlotGroupIndexIncrement);
			return idx;
		}

		public ECATSlave Parent
		{
			get { return m_parent; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public ECATPDODirection Direction
		{
			get { return m_direction; }
		}

		public ECATSyncManager Sm
		{
			get { return m_sm; }
			internal set { m_sm = value; }
		}

		internal int DefaultSm
		{
			get { return m_defaultSm; }
		}

		public bool Fixed
		{
			get { return m_fixed; }
		}

		public bool Mandatory
		{
			get { return m_mandatory; }
		}

		public int SlotIdx
		{
			get { return m_slotIdx; }
		}

		/// <summary>
		/// True when one of the two PDOs excludes the other.
		/// </summary>
		internal bool ConflictsWith(ECATPDO other)
		{
			return m_excludes.Contains(other.m_index) || other.m_excludes.Contains(m_index);
		}

		[ComVisible(false)]
		public IEnumerable<ECATPDOEntry> PDOEntriesList
		{
			get { return m_PDOEntriesList; }
		}

		/// <summary>
		/// The PDO as the ENI lists it (with Sm when assigned).
		/// </summary>
		internal ENIFile.PdoType GetENIPdo()
		{
			ENIFile.PdoType ret = new ENIFile.PdoType();
			ret.Index = new ENIFile.PdoTypeIndex();
			ret.Index.Value = ToHex(m_index);
			ret.Name = new ENIFile.NameType[] { new ENIFile.NameType() };
			ret.Name[0].Value = m_name;
			ret.Exclude = m_excludes.ConvertAll(item => { ENIFile.PdoTypeExclude excl = new ENIFile.PdoTypeExclude(); excl.Value = ToHex(item); return excl; }).ToArray();
			ret.Entry = m_PDOEntriesList.ConvertAll(item => item.GetENIEntry()).ToArray();
			ret.Fixed = ret.FixedSpecified = m_fixed;
			ret.Mandatory = ret.MandatorySpecified = m_mandatory;
			ret.SmSpecified = (m_sm != null);
			if (m_sm != null)
				ret.Sm = m_sm.Index;
			return ret;
		}

		internal static string ToHex(int value)
		{
			return "#x" + value.ToString("X4");
		}

		public int BitLength
		{
			get
			{
				int len = 0;
				foreach (ECATPDOEntry entry in m_PDOEntriesList)
					len += entry.BitLen;
				return len;
			}
		}
	}
}
