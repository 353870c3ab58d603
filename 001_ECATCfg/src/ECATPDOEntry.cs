using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// An entry of a PDO (the ENI generation, issue [E], fills it in).
	/// </summary>
	[ProgId("ECATCfg.ECATPDOEntry")]
	[Guid("6E19AA0A-07F8-4BBE-8657-AC79DF2FCD9F")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATPDOEntry
	{
		[DataMember(Name = "BitLen")]
		int m_bitLen;

		[DataMember(Name = "FullNameUnique")]
		string m_fullNameUnique;

		/// <summary>
		/// Bit offset in the master's process image, set when the ENI is generated.
		/// </summary>
		uint m_procBitOffs;

		public int BitLen
		{
			get { return m_bitLen; }
		}

		public bool IsPadding
		{
			get { throw new NotImplementedException("[E] ECATPDOEntry.IsPadding"); }
		}

		public uint ProcBitOffs
		{
			get { return m_procBitOffs; }
			internal set { m_procBitOffs = value; }
		}

		public string FullNameUnique
		{
			get { return m_fullNameUnique; }
			internal set { m_fullNameUnique = value; }
		}

		internal ENIFile.VariableType GetENIVariable()
		{
			throw new NotImplementedException("[E] ECATPDOEntry.GetENIVariable");
		}
	}
}
