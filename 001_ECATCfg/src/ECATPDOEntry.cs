using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// An entry of a PDO: an object of the slave's dictionary mapped into the process data, or
	/// padding (index 0) that only takes bits.
	/// </summary>
	[ProgId("ECATCfg.ECATPDOEntry")]
	[Guid("6E19AA0A-07F8-4BBE-8657-AC79DF2FCD9F")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATPDOEntry
	{
		[DataMember(Name = "Parent")]
		ECATPDO m_parent;

		[DataMember(Name = "Index")]
		int m_index;

		[DataMember(Name = "SubIndex")]
		int m_subIndex;

		[DataMember(Name = "BitLen")]
		int m_bitLen;

		[DataMember(Name = "Name")]
		string m_name;

		[DataMember(Name = "DataType")]
		string m_dataType;

		[DataMember(Name = "FullNameUnique")]
		string m_fullNameUnique;

		/// <summary>
		/// Bit offset in the master's process image, set when the ENI is generated.
		/// </summary>
		uint m_procBitOffs;

		internal ECATPDOEntry(ECATPDO parent, ESIFile.PdoTypeEntry esiEntry, ECATSlot slot)
		{
			m_parent = parent;
			m_index = ECATPDO.SlotIndex(esiEntry.Index.Value, esiEntry.Index.DependOnSlot, esiEntry.Index.DependOnSlotGroup, slot, false);
			m_subIndex = Utils.FromHexDec(esiEntry.SubIndex);
			m_bitLen = esiEntry.BitLen;
			m_name = esiEntry.Name.GetLang(LCID.Eng);
			m_dataType = esiEntry.DataType;
		}

		internal ECATPDOEntry Clone(ECATPDO parent)
		{
			ECATPDOEntry ret = (ECATPDOEntry)MemberwiseClone();
			ret.m_parent = parent;
			return ret;
		}

		public ECATPDO Parent
		{
			get { return m_parent; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public int SubIndex
		{
			get { return m_subIndex; }
		}

		public int BitLen
		{
			get { return m_bitLen; }
		}

		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// The IEC name of the entry's data type.
		/// </summary>
		public string DataType
		{
			get { return Utils.NormalizeIECType(m_dataType); }
		}

		public bool IsPadding
		{
			get { return m_index == 0; }
		}

		public uint ProcBitOffs
		{
			get { return m_procBitOffs; }
			internal set { m_procBitOffs = value; }
		}

		/// <summary>
		/// The name of the entry's process image variable, "slave.PDO.entry" made unique by the
		/// ENI generation.
		/// </summary>
		public string FullNameUnique
		{
			get { return m_fullNameUnique; }
			internal set { m_fullNameUnique = value; }
		}

		internal ENIFile.PdoTypeEntry GetENIEntry()
		{
			ENIFile.PdoTypeEntry ret = new ENIFile.PdoTypeEntry();
			ret.Index = new ENIFile.EntryTypeIndex();
			ret.Index.Value = ECATPDO.ToHex(m_index);
			ret.BitLen = m_bitLen;
			if (!IsPadding)
			{
				ret.SubIndex = m_subIndex.ToString();
				ret.Name = new ENIFile.NameType[] { new ENIFile.NameType() };
				ret.Name[0].Value = m_name;
				ret.DataType = DataType;
			}
			return ret;
		}

		/// <summary>
		/// The entry's variable in the master's process image, at ProcBitOffs.
		/// </summary>
		internal ENIFile.VariableType GetENIVariable()
		{
			ENIFile.VariableType var = new ENIFile.VariableType();
			var.Name = m_parent.Parent.Name + "." + m_parent.Name + "." + m_name;
			var.DataType = DataType;
			var.BitSize = m_bitLen;
			var.BitOffs = (int)m_procBitOffs;
			return var;
		}
	}
}
