using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A sync manager of a slave (the ENI generation, issue [E], fills it in).
	/// </summary>
	[ProgId("ECATCfg.ECATSyncManager")]
	[Guid("67B14A83-EC52-4677-99E5-7E38C56CF9DD")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATSyncManager
	{
		[DataMember(Name = "Type")]
		ECATSyncManType m_type;

		[DataMember(Name = "StartAddress")]
		UInt16 m_startAddress;

		[DataMember(Name = "Length")]
		UInt16 m_length;

		public ECATSyncManType Type
		{
			get { return m_type; }
		}

		public UInt16 StartAddress
		{
			get { return m_startAddress; }
		}

		public UInt16 Length
		{
			get { return m_length; }
		}
	}
}
